/*
 * Forwards ball trigger enters and exits to its owning group, tagged with this gate's ID and the
 * ball's Rigidbody2D.
 */
using UnityEngine;

namespace Fight.Props
{
    public class TransGate : MonoBehaviour
    {
        public int ID;
        public TransGateGroup TGroup;



        void OnTriggerEnter2D(Collider2D collision)
        {
            if (FightCommon.IsBall(collision.name))
            {
                TGroup.EnterGate(ID, collision.GetComponent<Rigidbody2D>());
            }
        }

        void OnTriggerExit2D(Collider2D collision)
        {
            if (FightCommon.IsBall(collision.name))
            {
                TGroup.OutGate(ID, collision.GetComponent<Rigidbody2D>());
            }
        }
    }
}
