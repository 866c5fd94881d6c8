/*
 * Gate pair prop: a ball entering one gate is sent to the other through a TransGateCommand.
 * outGateID blocks new transfers until the ball leaves the exit gate, which stops it from bouncing
 * straight back. A non-forever group ends its life once a transfer completes. Sprites fade in on
 * SetData, and Clear waits for a fade-out before the base cleanup and the pooling callback run.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Fight.Props
{
    public class TransGateGroup : PropBase
    {
        private List<TransGate> gates = new List<TransGate>();

        /// <summary>
        /// -1 means no transfer in progress; otherwise it holds the ID of the gate the ball is
        /// being sent to.
        /// </summary>
        private int outGateID = -1;

        protected SpriteRenderer[] mSpriteList;
        protected Tweener[] mSpriteTweener;
        protected Color mEmptyColor;

        public override void SetData(PropContainer container, bool isforever, 
            float lifeTime, LevelPropData data)
        {
            base.SetData(container, isforever, lifeTime, data);
            InitGateGroup(data.mPosRect1, data.mPosRect2);
            // Cached only on first setup; a pooled group reuses the same renderers and tweener
            // array.
            if (mSpriteList == null)
            {
                mSpriteList = gameObject.GetComponentsInChildren<SpriteRenderer>();
                mSpriteTweener = new Tweener[mSpriteList.Length];
                mEmptyColor = new Color(1, 1, 1, 0);
            }
            AppearAnimEntity();
        }

        private void InitGateGroup(Rect pos1, Rect pos2)
        {
            gates.Clear();
            // Gate IDs are child index plus one, so the first child is 1 and the second is 2.
            for (int i = 0; i < transform.childCount; i++)
            {
                TransGate transGate = transform.GetChild(i).GetComponent<TransGate>();
                if (transGate != null)
                {
                    transGate.ID = i + 1;
                    gates.Add(transGate);
                    transGate.TGroup = this;
                }
            }
            // Only the first two children are placed, from the level's two position rects.
            SetPos(transform.GetChild(0), pos1);
            SetPos(transform.GetChild(1), pos2);
        }

        public void EnterGate(int gateId, Rigidbody2D rig)
        {
            // For example, ball enters gate 1, outGateID becomes 2, and its arrival in gate 2 is
            // ignored here until OutGate(2) resets it to -1.
            if (outGateID != -1)
            {
                return;
            }

            for (int i = 0; i < gates.Count; i++)
            {
                // Every gate other than the entered one becomes the target; with two gates that is
                // exactly one command.
                if (gateId != gates[i].ID)
                {
                    outGateID = gates[i].ID;
                    mContainer.AddCommand(new TransGateCommand(rig,
                        rig.GetComponent<SpriteRenderer>(), gates[i].transform.position, TransComplete));
                }
            }
        }

        public void OutGate(int gateId, Rigidbody2D rig)
        {
            if (outGateID == gateId)
            {
                outGateID = -1;
            }
        }

        private void TransComplete()
        {
            // Forever gates stay after a transfer.
            if (!IsForever)
            {
                EndLife();
            }
        }

        public override void Clear(Action callback)
        {
            // Base Clear, and with it the container's pooling callback, waits for the fade-out to
            // finish.
            DisappearAnimEntity(() =>
            {
                base.Clear(callback);
            });
        }

        #region 动画相关

        private void AppearAnimEntity()
        {
            gameObject.SetActive(true);
            for (int i = 0; i < mSpriteList.Length; i++)
            {
                mSpriteList[i].color = mEmptyColor;
                mSpriteTweener[i] = mSpriteList[i].DOFade(1, 0.1f).SetEase(Ease.Linear);
            }
        }

        private void DisappearAnimEntity(Action callback)
        {
            // Tweens still playing are killed so that they cannot overwrite the new fade-out.
            for (int i = 0; i < mSpriteTweener.Length; i++)
            {
                if (mSpriteTweener[i] != null && mSpriteTweener[i].IsPlaying())
                {
                    mSpriteTweener[i].Kill();
                }
            }

            for (int j = 0; j < mSpriteList.Length; j++)
            {
                mSpriteTweener[j] = mSpriteList[j].DOFade(0, 0.1f).SetEase(Ease.Linear);
            }

            // Only the first sprite's tween ends the sequence; all fades share the same 0.1-second
            // length.
            mSpriteTweener[0].OnComplete(() =>
            {
                gameObject.SetActive(false);
                callback();
            });
        }
        #endregion
    }
}
