
namespace UnityEngine.UI
{
    [RequireComponent(typeof(UIButton))]
    public class BtnTextColorTweener : MonoBehaviour
    {
        [SerializeField]
        public Graphic[] graphics;

        [SerializeField]
        public ColorBlock colorBlocks = ColorBlock.defaultColorBlock;
        
        protected enum SelectionState
        {
            /// <summary>
            /// The Selectable UI object is in a normal state.
            /// </summary>
            Normal,

            /// <summary>
            /// The Selectable UI object is in a highlighted state.
            /// </summary>
            Highlighted,

            /// <summary>
            /// The Selectable UI object is in a pressed state.
            /// </summary>
            Pressed,

            /// <summary>
            /// The Selectable UI object is in a disabled state.
            /// </summary>
            Disabled,
        }

        public void DoStateTransition(int state, bool instant)
        {
            Color targetColor;
            
            switch ((SelectionState)state)
            {
                case SelectionState.Normal:
                    targetColor = colorBlocks.normalColor;
                    break;
                case SelectionState.Highlighted:
                    targetColor = colorBlocks.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    targetColor = colorBlocks.pressedColor;
                    break;
                case SelectionState.Disabled:
                    targetColor = colorBlocks.disabledColor;
                    break;
                default:
                    return;
            }

            StartColorTween( targetColor, instant );
        }
        
        void StartColorTween(Color targetColor, bool instant)
        {
            if (graphics == null || graphics.Length <= 0)
                return;

            for( int i = 0; i < graphics.Length; ++i )
            {
                graphics[i].CrossFadeColor(targetColor * colorBlocks.colorMultiplier, instant ? 0.0f : colorBlocks.fadeDuration, true, true);
            }
        }
    }
}
