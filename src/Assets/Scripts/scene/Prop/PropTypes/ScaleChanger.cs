/*
 * A prop that, once the ball passes through it while it is working, queues a scale change on that
 * ball using the effect value and duration, then ends its life.
 */
using UnityEngine;

namespace Fight.Props
{
    public class ScaleChanger : PropBase_OnePos
    {
        BallControl control;

        public override void SetData(PropContainer container, bool isforever, 
            float lifeTime, LevelPropData data)
        {
            base.SetData(container, isforever, lifeTime, data);

        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (!mStartWork)
            {
                return;
            }

            if (FightCommon.IsBall(collision.name))
            {
                control = collision.GetComponent<BallControl>();
                // The command goes through this prop's own container, not the fight manager's.
                mContainer.AddCommand(new ScaleChangeCommand(
                    control, mEffectValue, mEffectDuration));
                EndLife();
            }
        }
    }
}
