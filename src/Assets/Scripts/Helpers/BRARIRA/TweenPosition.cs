/*
 * A small tween that moves transform.localPosition from Original to End over Duration seconds. It
 * starts on Start or OnEnable, as TweenWhen says. ResetToPlay snaps the object back to Original
 * and gives it a fresh TweenHandle. Update advances that handle's Elapsed each frame. A one-shot
 * tween kills its handle at End; a looping one goes back and forth for as long as the handle
 * lives.
 */
using UnityEngine;

namespace BRARIRA.Tweens
{
    // One run of a BRARIRA tween; Kill stops it where it is.
    public class TweenHandle
    {
        /// <summary>
        /// Seconds this run has played; Update adds Time.deltaTime to it.
        /// </summary>
        public float Elapsed;
        public bool IsKilled { get; private set; }

        public void Kill()
        {
            IsKilled = true;
        }
    }

    // Moves the local position from Original to End in Duration seconds (IsLoop: back and forth for ever).
    public class TweenPosition : MonoBehaviour
    {
        public Vector3 Original;
        public Vector3 End;
        public float Duration = 1f;
        public bool IsLoop;
        public EPlayWhen TweenWhen = EPlayWhen.Start;

        protected TweenHandle _tweener;

        void Start()
        {
            if (TweenWhen == EPlayWhen.Start)
            {
                ResetToPlay();
            }
        }

        void OnEnable()
        {
            if (TweenWhen == EPlayWhen.OnEnable)
            {
                ResetToPlay();
            }
        }

        public void ResetToPlay()
        {
            ResetTween();
            // A new handle starts again from 0; the previous handle is simply dropped.
            _tweener = new TweenHandle();
        }

        public virtual void ResetTween()
        {
            transform.localPosition = Original;
        }

        void Update()
        {
            if (_tweener == null || _tweener.IsKilled)
            {
                return;
            }

            _tweener.Elapsed += Time.deltaTime;
            // A Duration of 0 or less jumps straight to End.
            float t = Duration > 0 ? _tweener.Elapsed / Duration : 1f;
            if (IsLoop)
            {
                // Ping-pong: with Duration 1 and Elapsed 1.5, t is 1.5, and 2 − 1.5 = 0.5 puts the
                // object halfway back.
                t = t % 2f;
                if (t > 1f)
                {
                    t = 2f - t;
                }
            }
            else if (t >= 1f)
            {
                t = 1f;
                // The end is set exactly at End, and the killed handle stops later updates.
                _tweener.Kill();
            }
            transform.localPosition = Original + (End - Original) * t;
        }
    }
}
