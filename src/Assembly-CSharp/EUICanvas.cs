/// <summary>
/// UI canvas layers ordered Bottom, Middle, Top as values 0 to 2.
/// </summary>
public enum EUICanvas
{
    Bottom,
    Middle,
    Top
}
