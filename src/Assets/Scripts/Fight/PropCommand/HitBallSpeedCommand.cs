/*
 * Changes the ball's speed on every hit while the effect lasts. Execute schedules Completed after
 * Duration, subscribes SetSpeed to FightManager's hit callback and announces the effect with the
 * owner and Duration. Completed unsubscribes, calls RecoverSpeed with the factor and removes the
 * command.
 */
using UnityEngine;

namespace Fight
{
    namespace Props
    {
        public class HitBallSpeedCommand : PropCommandBase
        {
            public float Duration = 2f;
            public float IncreaseFactor = 1f;

            private EPlayerIndex _owner;
            private BallControl _ball;

            /// <summary>
            /// An owner of One targets Player1. Any other index, None included, targets Player2.
            /// </summary>
            public HitBallSpeedCommand(EPlayerIndex owner, BallControl ball,float factor, float dur) : 
                base(EPropType.PlayerHitBallSpeed, owner == EPlayerIndex.One ? EPropEffectTarget.Player1 : EPropEffectTarget.Player2)
            {
                Duration = dur;
                IncreaseFactor = factor;
                _owner = owner;
                _ball = ball;
            }

            public override void Clear()
            {
                // The pending timer is cancelled first so that Completed runs only once on an
                // early Clear.
                mContainer.Updater.RemoveTimer(Completed);
                Completed();
            }

            public override void Completed()
            {
                Singleton<FightManager>.Instance.DelPlayerHitCallback(SetSpeed);
                _ball.RecoverSpeed(IncreaseFactor);
                mContainer.RemoveCommand(this);
            }

            public override void Execute()
            {
                mContainer.Updater.AddTimer(Duration, false, Completed);
                Singleton<FightManager>.Instance.AddPlayerHitCallback(SetSpeed);
                Singleton<MessageCenter>.Instance.SendNotification(EMessage.PlayerEffectBegin, _owner, Duration);
            }

            /// <summary>
            /// Runs on every hit while subscribed. An owner hit passes IncreaseFactor and an
            /// opponent hit passes its inverse, so a factor of 2 gives 2 and 0.5 respectively.
            /// </summary>
            private void SetSpeed(EPlayerIndex index)
            {
                if (index == _owner)
                {
                    _ball.ChangeSpeed(IncreaseFactor);
                }
                else if (index != _owner)
                {
                    _ball.ChangeSpeed(1 / IncreaseFactor);
                }
            }
        }
    }
}
