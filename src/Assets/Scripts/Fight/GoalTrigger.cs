/*
 * Reports a goal for the configured player to the FightManager singleton whenever a ball enters
 * this trigger.
 */
using UnityEngine;

namespace Fight
{
    public class GoalTrigger : MonoBehaviour
    {
        public EPlayerIndex playerIndex;

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (Fight.FightCommon.IsBall(collision.name))
            {
                Singleton<FightManager>.Instance.Goal(playerIndex);
            }
        }
    }
}
