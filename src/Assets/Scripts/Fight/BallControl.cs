/*
 * Scales a 2D ball's speed and size up and down, and reacts to its collisions. On hitting an
 * object with a PlayerControl or WallControl, it shows a punch effect tinted in that object's
 * colour and plays a sound. The scale helpers always work from the x scale read in Awake.
 */
using UnityEngine;

namespace Fight
{
    public class BallControl : MonoBehaviour
    {
        private Rigidbody2D _rig;
        /// <summary>
        /// The x scale at Awake; every scale change multiplies this value, so changes never build
        /// on each other.
        /// </summary>
        private float _origScale;

        void Awake()
        {
            _rig = GetComponent<Rigidbody2D>();
            _origScale = transform.localScale.x;
        }

        public void ChangeSpeed(float factor)
        {
            _rig.velocity = _rig.velocity * factor;
        }

        /// <summary>
        /// Dividing by the same factor ChangeSpeed used undoes it, e.g. 2 then 2 brings a speed of
        /// 3 to 6 and back to 3. A factor of 0 is not allowed.
        /// </summary>
        public void RecoverSpeed(float factor)
        {
            _rig.velocity = _rig.velocity / factor;
        }

        public void ChangeScale(float factor)
        {
            transform.localScale = Vector3.one * _origScale * factor;
        }

        /// <summary>
        /// Returns to the scale read in Awake, whatever the factor.
        /// </summary>
        public void RecoverScale(float factor)
        {
            transform.localScale = Vector3.one * _origScale;
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            // Points from the hit object to the ball: ball (0,1) and paddle (0,0) give (0,1),
            // which PunchEffect turns into 90°.
            Vector3 dir = transform.position - collision.gameObject.transform.position;

            // Paddles first: GetComponent of a missing script must not be asked of a paddle.
            PlayerControl player = collision.gameObject.GetComponent<PlayerControl>();
            if (player != null)
            {
                Singleton<FightManager>.Instance.ShowPunchEffect(EPunchEffectType.Ball_Player, transform.position, dir, player.PlayerCollor);
                MonoSingleton<SoundManager>.Instance.PlayerSound(player.PlayerIndex == EPlayerIndex.One
                    ? GlobalConst.SoundName.PlayerHit1 : GlobalConst.SoundName.PlayerHit2);
                return;
            }

            WallControl wall = collision.gameObject.GetComponent<WallControl>();
            if (wall != null)
            {
                Singleton<FightManager>.Instance.ShowPunchEffect(EPunchEffectType.Ball_Wall, transform.position, dir, wall.WallCollor);
                MonoSingleton<SoundManager>.Instance.PlayerSound(GlobalConst.SoundName.BorderHit);
            }
        }
    }
}
