/*
 * When a tween plays: at Start, on enable, or only manually.
 */
namespace BRARIRA.Tweens
{
    public enum EPlayWhen
    {
        Start = 0,
        OnEnable,
        Manual
    }
}
