/*
 * Plays a short hit particle. ShowEffect places it and turns it along the hit direction, tints it
 * from a four-entry colour table, activates it and sets an end time PlayTime seconds later. Update
 * hides the object once that time has passed.
 */
using UnityEngine;

namespace Fight
{
    // The hit particle: shown at the contact, turned along the hit, tinted by the colour of what was hit.
    public class PunchEffect : MonoBehaviour
    {
        public float PlayTime = 0.5f;

        private static readonly Color[] Colors =
        {
            new Color(1f, 0.25f, 0.25f, 1f),
            new Color(0.25f, 0.45f, 1f, 1f),
            new Color(0.2f, 1f, 1f, 1f),
            new Color(0.75f, 0.3f, 1f, 1f)
        };

        /// <summary>
        /// Starts in the past, so the effect is not playing before the first ShowEffect.
        /// </summary>
        private float _endTime = -1f;

        public bool IsPlaying()
        {
            return Time.time < _endTime;
        }

        public void ShowEffect(Vector3 pos, Vector3 dir, EEffectColorIndex color)
        {
            transform.position = pos;
            // Atan2 in degrees: dir (1,1) gives 45, and (-1,0) gives 180.
            float angle = (float)(System.Math.Atan2(dir.y, dir.x) * 180.0 / System.Math.PI);
            transform.localEulerAngles = new Vector3(0, 0, angle);
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                // The colour enum's value indexes the four colours directly.
                sprite.color = Colors[(int)color];
            }
            gameObject.SetActive(true);
            _endTime = Time.time + PlayTime;
        }

        void Update()
        {
            if (!IsPlaying())
            {
                // Update runs only while the object is active, so this hides it once and then
                // stays quiet until the next ShowEffect.
                gameObject.SetActive(false);
            }
        }
    }
}
