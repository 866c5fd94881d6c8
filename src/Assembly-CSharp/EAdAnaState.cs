/// <summary>
/// Ad analytics stages: button shown, button clicked, ad succeeded.
/// </summary>
public enum EAdAnaState
{
    showbtn,
    clickbtn,
    succeed

}
