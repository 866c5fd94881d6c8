// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): colour and raycast flag are held; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color _color = Color.white;
        [SerializeField]
        private bool _raycastTarget = true;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        // Read by EngineHost.Click: a graphic that is no raycast target does not take the pointer.
        public virtual bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // Unity tints the CanvasRenderer here, not `color`; with nothing drawn there is nothing to hold.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
