/*
 * Base class for props placed at a single position. SetData puts the object at the first position
 * rect and plays an appear tween. Clear first plays a disappear step, then hands the callback on
 * to the base Clear.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Fight.Props
{
    public class PropBase_OnePos : PropBase
    {
        protected Tweener mTweener;
        protected SpriteRenderer mSpriteRenderer;
        /// <summary>
        /// The value -999 means unset. The first appearance records the object's x scale, and every
        /// later appearance or reset uses that recorded value.
        /// </summary>
        protected float mOriginalScale = -999f;

        public override void SetData(PropContainer container, bool isforever,
            float lifeTime, LevelPropData data)
        {
            base.SetData(container, isforever, lifeTime, data);
            if (mSpriteRenderer == null)
            {
                mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            }
            SetPos(transform, data.mPosRect1);
            AppearAnimEntity();
        }

        public override void Clear(Action callback)
        {
            DisappearAnimEntity(() =>
            {
                base.Clear(callback);
            });
        }

        private void AppearAnimEntity()
        {
            // Any value below -100 is treated as the unset marker, so the scale is read only once.
            if (mOriginalScale < -100f)
            {
                mOriginalScale = transform.localScale.x;
            }
            mSpriteRenderer.color = Color.white;
            mTweener = PropAppear(transform, mOriginalScale);
        }

        private void DisappearAnimEntity(Action callback)
        {
            if (mTweener != null && mTweener.IsPlaying())
            {
                mTweener.Kill();
            }
            // Permanent props skip the fade and are hidden at once.
            if (IsForever)
            {
                gameObject.SetActive(false);
                // Restoring the scale lets the object be reused from its recorded size on the next
                // SetData.
                transform.localScale = Vector3.one * mOriginalScale;
                callback();
            }
            else
            {
                mTweener = PropDisappear(mSpriteRenderer);
                mTweener.OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    transform.localScale = Vector3.one * mOriginalScale;
                    callback();
                });
            }
        }
    }
}
