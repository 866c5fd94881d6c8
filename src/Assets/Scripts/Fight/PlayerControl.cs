/*
 * Moves a Rigidbody2D paddle toward a target point and tracks its freeze state, scale and ball
 * contacts. SetTargetPos clamps the point through FightManager.GetBorderPositions, using the
 * collider radius times the current x scale, and arms movement. FixedUpdate then steers by
 * velocity until the paddle snaps onto the target. Start must run before ResetPosition,
 * SetPlayerBlockState or ChangeScale, because it caches the rigidbody, the radius, the base scale
 * and the child "Freezing" renderer.
 */
using UnityEngine;

namespace Fight
{
    public class PlayerControl : MonoBehaviour
    {
        public EPlayerIndex PlayerIndex;

        public Vector3 OriPosUp = new Vector3(0, 3.2f, 0);
        public Vector3 OriPosDown = new Vector3(0, -3.2f, 0);

        public float WinkSpeed = 20f;
        public float MaxSpeed = 50f;
        public float MaxDistace = 6.5f;

        public EEffectColorIndex PlayerCollor;

        [HideInInspector]
        public EPlayerBlockState PlayerBlockState;
        [HideInInspector]
        public Vector2 TargetPos;

        private Rigidbody2D player;
        private float _radius = 1f;

        private bool startMove;
        private float _origScale;
        private SpriteRenderer FreezingEffect;
        /// <summary>
        /// Needs a CircleCollider2D and a child named "Freezing". The frame-rate line caps the
        /// whole application, not just this object.
        /// </summary>
        void Start()
        {
            Application.targetFrameRate = 60;
            player = gameObject.GetComponent<Rigidbody2D>();
            _radius = GetComponent<CircleCollider2D>().radius;
            SetOriginalAttrs();

        }

        void FixedUpdate()
        {
            if (PlayerBlockState == EPlayerBlockState.Freezing)
                return;

            if (!startMove)
                return;

            // Velocity is the remaining offset times a gain, so it shrinks on approach. For
            // example, an offset of 4 uses WinkSpeed and gives 4×20 = 80, while an offset of 2
            // uses MaxSpeed and gives 2×50 = 100.
            if (Vector3.Distance(TargetPos, player.position) > 3f)
            {
                player.drag = 0;
                player.velocity = (TargetPos - player.position) * WinkSpeed;
            }
            else if (Vector3.Distance(TargetPos, player.position) > 0.01f)
            {
                player.drag = 0;
                player.velocity = (TargetPos - player.position) * MaxSpeed;
            }
            else
            {
                // Within 0.01 the paddle snaps exactly and is held by heavy drag. Clearing
                // startMove makes FixedUpdate idle until the next SetTargetPos.
                player.MovePosition(TargetPos);
                player.velocity = Vector2.zero;
                player.drag = 50;
                startMove = false;
            }
        }

        public void ResetPosition()
        {
            // Player One starts at OriPosDown and any other player at OriPosUp. In Single and
            // Stage modes the upper paddle is nudged 0.01 along x.
            if (PlayerIndex == EPlayerIndex.One)
            {
                transform.localPosition = OriPosDown;
                player.velocity = Vector2.zero;
                player.drag = 50;
            }
            else
            {
                transform.localPosition = OriPosUp;
                player.velocity = Vector2.zero;
                player.drag = 50;
                if (Singleton<FightManager>.Instance.GameType == EGameType.Single || Singleton<FightManager>.Instance.GameType == EGameType.Stage) {
				transform.localPosition+=Vector3.right*0.01f;
				}
            }
        }

        public void SetTargetPos(Vector2 pos)
        {
            // Points with x above 900 are ignored, leaving the current target and startMove
            // unchanged.
            if (pos.x > 900f)
                return;

            TargetPos = FixTargetPos(pos);
            startMove = true;
        }

        public void SetOriginalAttrs()
        {
            _origScale = transform.localScale.x;
            FreezingEffect = transform.Find("Freezing").GetComponent<SpriteRenderer>();
        }

        public void SetPlayerBlockState(EPlayerBlockState state)
        {
            PlayerBlockState = state;
            // Freezing stops motion and clears startMove, so the paddle stays put even after
            // unfreezing until a new target arrives.
            if (state == EPlayerBlockState.Freezing)
            {
                player.velocity = Vector2.zero;
                player.drag = 50f;
                startMove = false;
                FreezingEffect.enabled = true;
            }
            else
            {
                FreezingEffect.enabled = false;
            }
        }

        public void ChangeScale(float scaleFactor)
        {
            // Scale is derived from the base captured in SetOriginalAttrs, so calls do not
            // compound; a base of 1.5 with factor 2 gives 3. The new scale also widens the margin
            // used by FixTargetPos.
            transform.localScale = Vector3.one * _origScale * scaleFactor;
        }

        public void RecoverScale(float scaleFactor)
        {
            // Restores the base size captured in SetOriginalAttrs.
            transform.localScale = Vector3.one * _origScale;
        }

        private Vector2 FixTargetPos(Vector2 pos)
        {
            return Singleton<FightManager>.Instance.GetBorderPositions(pos,_radius * transform.localScale.x);
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (Fight.FightCommon.IsBall(collision.gameObject.name))
            {
                // Marks this player as the last one to touch the ball.
                Singleton<FightManager>.Instance.SetHitIndex(PlayerIndex);
            }
        }
	}
}
