/*
 * A prop that plays a hit sound on every collision. If its object carries a PropRotation, it
 * starts rotating each time its data is set.
 */
using UnityEngine;

namespace Fight.Props
{
    public class Obstacle : PropBase_OnePos
    {
        private PropRotation _tweenRotation;
        private bool _hasCheckRotateComp;

        public override void SetData(PropContainer container, bool isforever,
            float lifeTime, LevelPropData data)
        {
            base.SetData(container, isforever, lifeTime, data);
            // The flag also caches a missing component, because a null field alone cannot tell an
            // unchecked lookup from an absent component.
            if (!_hasCheckRotateComp)
            {
                _tweenRotation = gameObject.GetComponent<PropRotation>();
                _hasCheckRotateComp = true;
            }
            if (_tweenRotation != null)
            {
                // A duration of zero or less falls back to the parameterless StartRotate.
                if (data.EffectDuration > 0f)
                {
                    _tweenRotation.StartRotate(data.EffectDuration);
                }
                else
                {
                    _tweenRotation.StartRotate();
                }
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            MonoSingleton<SoundManager>.Instance.PlayerSound("hit_paddle1", 0.8f);
        }

    }
}
