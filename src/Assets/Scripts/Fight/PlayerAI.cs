/*
 * Steers player two as a computer opponent by picking a target position from the ball's position
 * on every frame. FightManager calls Init once to cache the ball, player two's control and its
 * Rigidbody2D. It then calls StartAction(true) to set the speeds and start, and StartAction(false)
 * or ResetAI to stop. Update switches between Searching and Active depending on which half of the
 * field the ball is in. A ball collision sets Resting until EnoughRest runs.
 */
using UnityEngine;

namespace Fight
{
    public class PlayerAI : MonoBehaviour
    {
        public enum EAIState
        {
            Idle = 0,
            Resting, //a hit
            Searching, //ball go to player's area
            Active //go ahead the ball
        }

        public float StayY = 3.6f;
        public float RestTimeAfterKick = 1.0f;
        public float RestSpeed = 1.0f;
        private float _playerDefaultSpeed;
        private Rigidbody2D _ball;
        private PlayerControl _player;
        private EAIState _state;
        private Rigidbody2D _playerRig;

        public void Init()
        {
            _ball = Singleton<FightManager>.Instance.Ball;
            _player = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.Two).pControl;
            _playerRig = _player.GetComponent<Rigidbody2D>();
            _state = EAIState.Idle;
        }

        public void ResetAI()
        {
            _state = EAIState.Idle;
            enabled = false;
        }

        public void StartAction(bool start)
        {
            if (start)
            {
                LevelData curLevel = Singleton<FightManager>.Instance.CurLevelData;
                _player.MaxSpeed = curLevel.AISpeed;
                _player.WinkSpeed = curLevel.AISpeed;
                #region levelAI

                float maxSpeed = curLevel.AISpeed + curLevel.AIIncrease;
                // Speed scales linearly from AISpeed toward AISpeed + AIIncrease with player one's
                // score over 6. For example, AISpeed 4, AIIncrease 2 and a score of 3 give 4 + 2 *
                // 3 / 6 = 5. Scores above 6 go past that sum, since nothing clamps the result.
                float newSpeed = _player.MaxSpeed + (maxSpeed - _player.MaxSpeed) * Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).Score / 6f;
                _player.MaxSpeed = newSpeed;
                _player.WinkSpeed = newSpeed;

                #endregion
                _state = EAIState.Active;
            }
            else
            {
                CancelInvoke("EnoughRest");
                _state = EAIState.Idle;
            }
        }

        public float[] AIMaxSpeed;

        private void Update()
        {
            if (_state == EAIState.Idle)
            {
                return;
            }

            // A ball below y = 0 always forces Searching, even during a rest. Otherwise any state
            // except Resting becomes Active.
            if (_ball.position.y < 0)
            {
                _state = EAIState.Searching;
            }
            else
            {
                if (_state != EAIState.Resting)
                {
                    _state = EAIState.Active; 
                }                
            }

            if (_state == EAIState.Resting)
            {
                _player.SetTargetPos(new Vector2(0, StayY));
                return;
            }
            else if (_state == EAIState.Searching)
            {         
                _player.SetTargetPos(new Vector2(_ball.position.x, StayY));
            }
            else
            { 
                // The target sits one unit past the raised ball position, along the line from the
                // player. A player at (0,3) and a ball at (0,1) give (0,1.5), and then (0,0.5).
                Vector2 ballPos = _ball.position + (Vector2.up * 0.5f);
                ballPos += (ballPos - _playerRig.position).normalized;
                _player.SetTargetPos(ballPos);
            }
        }

        private void EnoughRest()
        {
            _state = EAIState.Active;
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (Fight.FightCommon.IsBall(collision.gameObject.name))
            {
                _state = EAIState.Resting;
                // Each ball hit schedules its own EnoughRest call, and StartAction(false) cancels
                // any that are still pending.
                Invoke("EnoughRest", RestTimeAfterKick);
            }
        }

        void OnCollisionExit2D(Collision2D collision)
        {
        }
    }
}
