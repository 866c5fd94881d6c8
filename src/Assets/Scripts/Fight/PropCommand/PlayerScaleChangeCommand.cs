/*
 * Changes a player's scale for a limited time. Execute passes ScaleFactor to ChangeScale,
 * schedules Completed after Duration and announces the effect. Completed passes the same factor to
 * RecoverScale and removes the command.
 */
using UnityEngine;


namespace Fight
{
    namespace Props
    {
        public class PlayerScaleChangeCommand : PropCommandBase
        {
            private PlayerControl target;

            public float Duration = 2f;
            public float ScaleFactor = 0.5f;

            /// <summary>
            /// Player One maps to the Player1 effect target, and any other index maps to Player2.
            /// </summary>
            public PlayerScaleChangeCommand(PlayerControl p, float dur,float factor) :
                base(EPropType.PlayerScaleChanger, p.PlayerIndex == EPlayerIndex.One ? EPropEffectTarget.Player1 : EPropEffectTarget.Player2)
            {
                target = p;
                Duration = dur;
                ScaleFactor = factor;
            }

            public override void Clear()
            {
                // The timer is removed first so that Completed does not run again when that timer
                // would have fired.
                mContainer.Updater.RemoveTimer(Completed);
                Completed();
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
                Singleton<MessageCenter>.Instance.SendNotification(EMessage.PlayerEffectBegin, target.PlayerIndex, Duration);
            }
        }
    }
}
