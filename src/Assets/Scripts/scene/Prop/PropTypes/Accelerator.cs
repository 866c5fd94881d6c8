/*
 * Prop that, once working, turns a ball touching it into an AcceleratorCommand carrying the prop's
 * effect value and duration, then ends its own life, which removes and recycles it through the
 * container.
 */
using UnityEngine;

namespace Fight.Props
{
    public class Accelerator : PropBase_OnePos
    {
        private BallControl ball;

        public override void SetData(PropContainer container, bool isforever, float lifeTime, LevelPropData data)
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
                ball = collision.GetComponent<BallControl>();
                mContainer.AddCommand(new AcceleratorCommand(ball, mEffectValue, mEffectDuration));
                EndLife();
            }
        }

    }
}
