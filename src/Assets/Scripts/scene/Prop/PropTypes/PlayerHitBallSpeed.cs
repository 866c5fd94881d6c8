/*
 * A prop that, once the ball passes through it while it is working, queues a hit-ball speed
 * command for the last hitter, using the prop's effect value and duration, then ends its life.
 */
using UnityEngine;

namespace Fight.Props
{
    public class PlayerHitBallSpeed : PropBase_OnePos
    {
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
                // With no last hitter, the ball passes through untouched and the prop is kept for
                // a later pass.
                if (Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.None)
                {
                    return;
                }
                Singleton<FightManager>.Instance.PropContainer.AddCommand(
                    new HitBallSpeedCommand(Singleton<FightManager>.Instance.LastHitBallPlayer, collision.
                    GetComponent<BallControl>(), mEffectValue, mEffectDuration));
                EndLife();
            }
        }

    }
}
