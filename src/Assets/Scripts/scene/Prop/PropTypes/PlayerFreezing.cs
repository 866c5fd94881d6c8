/*
 * A prop that, once the ball passes through it while it is working, freezes the opponent of the
 * player who last hit the ball for the effect duration, then ends its own life.
 */
using UnityEngine;

namespace Fight.Props
{
    public class PlayerFreezing : PropBase_OnePos
    {
        PlayerControl target;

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
                // The opponent of the last hitter is frozen, so if player One hit last, player
                // Two's control is the target. With no last hitter, nothing happens and the prop
                // stays.
                if (Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.One)
                {
                    target = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.Two).pControl;
                }
                else if (Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.Two)
                {
                    target = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).pControl;
                }
                else
                {
                    return;
                }
                Singleton<FightManager>.Instance.PropContainer.AddCommand(
                    new PlayerFreezingCommand(target, mEffectDuration));
                EndLife();
            }
        }

    }
}
