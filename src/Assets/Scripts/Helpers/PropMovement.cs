/*
 * Configures a looping position tween between two points that starts on enable, and kills any
 * running tweener whenever it is reset.
 */
using BRARIRA.Tweens;
using UnityEngine;

public class PropMovement : TweenPosition
{
    public void Init(Vector3 ori, Vector3 end, float dur)
    {
        Original = ori;
        End = end;
        Duration = dur;
        IsLoop = true;
        TweenWhen = EPlayWhen.OnEnable;
        ResetToPlay();
    }

    public override void ResetTween()
    {
        base.ResetTween();
        // The null check covers a reset that runs before any tween was created.
        if (_tweener != null)
        {
            _tweener.Kill();
        }
    }
}
