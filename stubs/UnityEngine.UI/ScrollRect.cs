// Stand-in for Unity's ScrollRect (UnityEngine.UI): the normalized positions move the content's anchoredPosition
// (content pivoted at its top-left, as scroll contents are set up; sizes are sizeDelta), and onValueChanged
// fires in LateUpdate when the content moved or resized, as in Unity. No dragging or inertia.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform _content;
        private readonly ScrollRectEvent _onValueChanged = new ScrollRectEvent();
        private Vector2 _prevPosition;
        private Vector2 _prevSize;

        /// <summary>
        /// There is no setter: Unity's content can also be assigned from code, while here it comes
        /// only from the serialized field.
        /// </summary>
        public RectTransform content
        {
            get { return _content; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                if (_content == null)
                {
                    return 0f;
                }
                float hidden = HiddenLength(0);
                if (hidden <= 0f)
                {
                    return _content.anchoredPosition.x < 0f ? 1f : 0f;
                }
                return -_content.anchoredPosition.x / hidden;
            }
            set
            {
                if (_content == null)
                {
                    return;
                }
                _content.anchoredPosition = new Vector2(-value * HiddenLength(0), _content.anchoredPosition.y);
            }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                if (_content == null)
                {
                    return 0f;
                }
                float hidden = HiddenLength(1);
                if (hidden <= 0f)
                {
                    return _content.anchoredPosition.y < 0f ? 1f : 0f;
                }
                return 1f - _content.anchoredPosition.y / hidden;
            }
            set
            {
                if (_content == null)
                {
                    return;
                }
                _content.anchoredPosition = new Vector2(_content.anchoredPosition.x, (1f - value) * HiddenLength(1));
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdatePrevData();
        }

        protected virtual void LateUpdate()
        {
            if (_content == null)
            {
                return;
            }
            Vector2 position = _content.anchoredPosition;
            Vector2 size = _content.sizeDelta;
            if (position.x != _prevPosition.x || position.y != _prevPosition.y || size.x != _prevSize.x || size.y != _prevSize.y)
            {
                _onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition));
                UpdatePrevData();
            }
        }

        private void UpdatePrevData()
        {
            if (_content != null)
            {
                _prevPosition = _content.anchoredPosition;
                _prevSize = _content.sizeDelta;
            }
        }

        // Content size minus view size along an axis (0 = x, 1 = y).
        private float HiddenLength(int axis)
        {
            // The view is always this object's own rect. Unity uses the viewport when one is
            // assigned.
            Vector2 viewSize = ((RectTransform)transform).sizeDelta;
            Vector2 contentSize = _content.sizeDelta;
            return axis == 0 ? contentSize.x - viewSize.x : contentSize.y - viewSize.y;
        }
    }
}
