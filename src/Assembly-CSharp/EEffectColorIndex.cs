/// <summary>
/// Effect color indices fixed explicitly from 0 (Red) to 3 (Purple).
/// </summary>
public enum EEffectColorIndex
{
    Red = 0,
    Blue = 1,
    Cyan = 2,
    Purple = 3
}
