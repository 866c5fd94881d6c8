/*
 * Speeds the ball up for a limited time. Execute passes IncreaseFactor to ChangeSpeed and
 * schedules Completed on the container's Updater after Duration. Completed hands the same factor
 * to RecoverSpeed and removes the command from its container.
 */
using UnityEngine;

namespace Fight
{
    namespace Props
    {
        public class AcceleratorCommand : PropCommandBase
        {
            private BallControl target;

            public float Duration = 2f;
            public float IncreaseFactor = 1f;

            public AcceleratorCommand(BallControl p, float factor, float dur) : 
                base(EPropType.Accelerator,EPropEffectTarget.Ball)
            {
                target = p;
                Duration = dur;
                IncreaseFactor = factor;
            }

            public override void Clear()
            {
                // The timer is removed first so that Completed does not run a second time when
                // that timer would have fired.
                mContainer.Updater.RemoveTimer(Completed);
                Completed();
            }

            public override void Completed()
            {
                target.RecoverSpeed(IncreaseFactor);
                mContainer.RemoveCommand(this);
            }

            public override void Execute()
            {
                target.ChangeSpeed(IncreaseFactor);
                mContainer.Updater.AddTimer(Duration, false, Completed);
            }
        }
    }
}
