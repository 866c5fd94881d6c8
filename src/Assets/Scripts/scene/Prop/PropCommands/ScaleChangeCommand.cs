/*
 * Scales a ball by a factor for a set time. Execute applies the change and schedules Completed on
 * the container's updater. Completed restores the scale and removes the command, and Clear cancels
 * the timer and completes at once.
 */
using UnityEngine;
using DG.Tweening;

namespace Fight.Props
{
    public class ScaleChangeCommand : PropCommandBase
    {
        private BallControl target;

        public float Duration = 2f;
        public float ScaleFactor = 1f;

        private float _originalScale = 1f;

        public ScaleChangeCommand(BallControl p, float factor, float dur)
            : base(EPropType.ScaleChanger, EPropEffectTarget.Ball)
        {
            this.target = p;
            this.Duration = dur;
            ScaleFactor = factor;
        }

        public override void Clear()
        {
            // The timer is removed first so that Completed does not run a second time after this
            // direct call.
            mContainer.Updater.RemoveTimer(Completed);
            this.Completed();
        }

        public override void Completed()
        {
            target.RecoverScale(ScaleFactor);
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            target.ChangeScale(ScaleFactor);
            mContainer.Updater.AddTimer(Duration, false, Completed);
        }
    }
}
