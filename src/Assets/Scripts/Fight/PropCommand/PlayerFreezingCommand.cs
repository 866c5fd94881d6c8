/*
 * Freezes one player for a limited time. Execute sets the player's block state to Freezing,
 * schedules Completed after Duration, and sends an effect-begin message and a freeze message with
 * true. Completed sets the block state back to None, sends the freeze message with false and
 * removes the command from its container.
 */
using UnityEngine;

namespace Fight
{
    namespace Props
    {
        public class PlayerFreezingCommand : PropCommandBase
        {
            private PlayerControl target;

            public float Duration = 2f;

            public PlayerFreezingCommand(PlayerControl p, float dur) :
                base(EPropType.PlayerFreezing, p.PlayerIndex == EPlayerIndex.One ? EPropEffectTarget.Player1 : EPropEffectTarget.Player2)
            {
                target = p;
                Duration = dur;
            }

            public override void Clear()
            {
                // The timer is cancelled before calling Completed, so an early Clear unfreezes the
                // player once and not again when the timer fires.
                mContainer.Updater.RemoveTimer(Completed);
                Completed();
            }

            public override void Completed()
            {
                target.SetPlayerBlockState(EPlayerBlockState.None);
                Singleton<MessageCenter>.Instance.SendNotification(EMessage.PlayerFreezeEffect, target.PlayerIndex, false);
                mContainer.RemoveCommand(this);
            }

            public override void Execute()
            {
                target.SetPlayerBlockState(EPlayerBlockState.Freezing);
                mContainer.Updater.AddTimer(Duration, false, Completed);
                Singleton<MessageCenter>.Instance.SendNotification(EMessage.PlayerEffectBegin, target.PlayerIndex, Duration);
                Singleton<MessageCenter>.Instance.SendNotification(EMessage.PlayerFreezeEffect, target.PlayerIndex, true);
            }
        }
    }
}
