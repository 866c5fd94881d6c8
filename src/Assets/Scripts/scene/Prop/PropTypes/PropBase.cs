/*
 * Base behaviour for pooled fight props. SetData, called by PropContainer after GetProp, copies
 * the level data, optionally starts an expiry timer on the container's Updater, and marks the prop
 * as working. EndLife stops it and asks the container to remove it, which leads back to Clear with
 * the pooling callback. Also provides helpers for random or moving placement and short scale and
 * fade tweens.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Fight.Props
{
    public class PropBase : MonoBehaviour
    {
        [HideInInspector]
        public int ID;

        public EPropType PropType;
        [HideInInspector]
        public bool IsForever;

        protected float mEffectValue;
        protected float mEffectDuration;
        protected float mLifeTime;
        protected PropContainer mContainer;
        /// <summary>
        /// Subclasses check this in their trigger handlers, so a prop that is stopping or cleared
        /// ignores contacts.
        /// </summary>
        protected bool mStartWork;

        protected LevelPropData Data;

        public virtual void SetData(PropContainer container, bool isforever,
            float lifeTime, LevelPropData data)
        {
            Data = data;
            mContainer = container;
            IsForever = isforever;
            mEffectValue = data.EffectValue;
            mEffectDuration = data.EffectDuration;
            mLifeTime = lifeTime;
            // Only positive lifetimes schedule EndLife; forever props, passed 0, live until
            // cleared.
            if (mLifeTime > 0)
            {
                mContainer.Updater.AddTimer(mLifeTime, false, EndLife);
            }
            StartWork();
        }

        protected virtual void StartWork()
        {
            mStartWork = true;
        }

        protected virtual void StopWork()
        {
            mStartWork = false;
        }

        /// <summary>
        /// 从容器清下来
        /// </summary>
        public virtual void Clear(Action callback)
        {
            // Removes the pending expiry so that a pooled prop cannot end its life later while
            // reused.
            if (mLifeTime > 0)
            {
                mContainer.Updater.RemoveTimer(EndLife);
            }

            StopWork();

            // Runs the callback synchronously here; overrides such as TransGateGroup delay it
            // until their animation ends.
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Removing itself from the container recycles the prop, which calls Clear and returns it
        /// to the pool.
        /// </summary>
        protected void EndLife()
        {
            StopWork();
            //播放资源消亡动画
            mContainer.RemoveProp(this);
        }

        protected void SetPos(Transform trans, Rect pos)
        {
            PropMovement pm = trans.GetComponent<PropMovement>();
            // Moving props get a PropMovement, added on first use and reused afterward; still
            // props disable any existing one and get a random position from the rect's fields.
            if (Data.mCanMove)
            {
                if (pm == null)
                {
                    pm = trans.gameObject.AddComponent<PropMovement>();
                }
                pm.Init(new Vector3(pos.xMin, pos.yMin, 0), new Vector3(pos.width, pos.height, 0), Data.MoveDuration);
                pm.enabled = true;
            }
            else
            {
                if (pm != null)
                {
                    pm.enabled = false;
                }
                float x = UnityEngine.Random.Range(pos.xMin, pos.width);
                float y = UnityEngine.Random.Range(pos.yMin, pos.height);
                trans.localPosition = new Vector3(x, y, 0);
            }
        }

        protected Tweener PropAppear(Transform trans, float toScale)
        {
            // Starts at zero scale and hidden for two frames, then scales up over 0.2 seconds.
            trans.localScale = Vector3.zero;
            trans.gameObject.SetActive(false);
            Scheduler.Instance.AddFrame(2, false, () =>
            {
                // The object may have been destroyed during those two frames.
                if (trans != null)
                {
                    trans.gameObject.SetActive(true);
                }
            });
            return trans.DOScale(toScale, 0.2f).SetEase(Ease.Linear);
        }

        protected Tweener PropDisappear(Transform trans)
        {
            return trans.DOScale(0f, 0.2f).SetEase(Ease.Linear);
        }

        protected Tweener PropDisappear(SpriteRenderer sprite)
        {
            return sprite.DOFade(0f, 0.1f).SetEase(Ease.Linear);
        }
    }
}
