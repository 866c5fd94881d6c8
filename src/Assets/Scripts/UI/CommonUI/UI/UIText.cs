/*
 * Adds gray/normal switching to a Text. Awake records the starting color as the normal color and,
 * when an Outline is attached, its effect color as both outline states. SetGray then swaps the
 * text color between colorGray and colorNormal and the outline between the two recorded colors.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class UIText : Text
    {
        public Color colorGray;
        private bool _hasOutline;
        /// <summary>
        /// 文字描边，只能获取正常状态下描边颜色
        /// 文字熄灭时必须终止修改描边颜色（因为fuck熄灭后的文字描边无法变灰）
        /// </summary>
        public Outline outLine;
        private Color _colorNormal;
        public Color colorNormal
        {
            get { return _colorNormal; }
            // Setting the normal color also applies it at once, whatever the gray state.
            set { _colorNormal = color = value; }
        }

        public TextColor outlineColor;
        public struct TextColor
        {
            public Color Normal;
            public Color Gray;
        }

        protected override void Awake()
        {
            base.Awake();
            _colorNormal = color;
            outLine = GetComponent<Outline>();
            _hasOutline = outLine != null;
            if (_hasOutline)
            {
                outlineColor.Normal = outLine.effectColor;
                // The gray outline starts equal to the normal one, so graying leaves the outline
                // unchanged until outlineColor.Gray is assigned.
                outlineColor.Gray = outLine.effectColor;
            }
        }

        public void SetGray(bool isGray)
        {
            color = isGray ? colorGray : colorNormal;
            if (_hasOutline)
            {
                outLine.effectColor = isGray ? outlineColor.Gray : outlineColor.Normal;
            }
        }
    }
}
