// Stand-in for Unity's Selectable (UnityEngine.UI): interactable flag, target graphic and the pointer-driven
// selection state, handed to DoStateTransition as Unity does (no tint: nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Selectable, it declares no enter, exit, select, deselect or move handler
    /// interfaces. The host's dispatch, which finds handlers by interface, therefore never reaches
    /// OnPointerEnter or OnPointerExit.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        // Unity 2018 order (the project casts it to int).
        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Disabled
        }

        [SerializeField]
        private bool _interactable = true;
        [SerializeField]
        private Graphic _targetGraphic;
        private bool _isPointerInside;
        private bool _isPointerDown;

        public bool interactable
        {
            get { return _interactable; }
            set
            {
                if (_interactable == value)
                {
                    return;
                }
                _interactable = value;
                EvaluateAndTransition(false);
            }
        }

        // As Unity: the target graphic as an Image; a button without one takes its object's Image.
        public Image image
        {
            get
            {
                if (_targetGraphic == null)
                {
                    _targetGraphic = GetComponent<Image>();
                }
                return _targetGraphic as Image;
            }
        }

        /// <summary>
        /// This is only the flag. Unity's IsInteractable also gives false when a parent CanvasGroup
        /// blocks interaction.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return _interactable;
        }

        protected override void Awake()
        {
            base.Awake();
            if (_targetGraphic == null)
            {
                _targetGraphic = GetComponent<Graphic>();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EvaluateAndTransition(true);
        }

        protected override void OnDisable()
        {
            _isPointerInside = false;
            _isPointerDown = false;
            DoStateTransition(SelectionState.Normal, true);
            base.OnDisable();
        }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        /// <summary>
        /// Every button presses here. Unity ignores any but the left button, and also makes the
        /// object the EventSystem's selected one.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            _isPointerDown = true;
            EvaluateAndTransition(false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            _isPointerDown = false;
            EvaluateAndTransition(false);
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            _isPointerInside = true;
            EvaluateAndTransition(false);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            _isPointerInside = false;
            EvaluateAndTransition(false);
        }

        private void EvaluateAndTransition(bool instant)
        {
            if (!IsActive())
            {
                return;
            }
            SelectionState state = SelectionState.Normal;
            if (!IsInteractable())
            {
                state = SelectionState.Disabled;
            }
            else if (_isPointerDown)
            {
                state = SelectionState.Pressed;
            }
            else if (_isPointerInside)
            {
                state = SelectionState.Highlighted;
            }
            DoStateTransition(state, instant);
        }
    }
}
