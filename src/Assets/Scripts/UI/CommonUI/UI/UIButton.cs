/*
 * Extends the standard button with a click sound, a click cooldown and hover and press callbacks.
 * Awake registers the sound listener, and also CDControl on onClick when the cooldown is positive.
 * Each click then turns off the Image's raycast target and schedules EnableBtnClick to turn it
 * back on after CDTimer seconds. The pointer overrides report hover and press state through
 * onHover and onPress. State transitions are forwarded to the BtnTextColorTweener components
 * cached in Awake, and OnDestroy removes the listeners and any pending re-enable timer.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Image))]
    public class UIButton : Button
    {
        private const string DEFAULT_BTN_SOUND = "menu_select";
        /// <summary>
        /// Empty until SetBtnSound supplies a name; PlaySound replaces an empty value with the
        /// default on the first click.
        /// </summary>
        private string _btnSound = string.Empty;
        /// <summary>
        /// Cooldown in seconds after each click; zero or below turns the cooldown off.
        /// </summary>
        private float _cdTimer = 0.2f;

        public float CDTimer
        {
            get { return _cdTimer; }
            set
            {
                // The listener is added or removed only when the value crosses zero, so CDControl
                // stays registered at most once; changing 0.2 to 0.5 changes only the duration.
                if (_cdTimer > 0 && value <= 0)
                {
                    this.onClick.RemoveListener(CDControl);
                }
                else if (_cdTimer <= 0 && value > 0)
                {
                    this.onClick.AddListener(CDControl);
                }

                _cdTimer = value;
            }
        }
        /// <summary>
        /// Tracks whether PlaySound is registered, so the add and remove helpers never register it
        /// twice or remove it twice.
        /// </summary>
        bool _hasAddListener;

        public Action<bool> onHover;
        public Action<bool> onPress;

        /// <summary>
        /// Left empty so that submit events from a keyboard or gamepad do not click the button.
        /// </summary>
        public override void OnSubmit(BaseEventData eventData)
        {}

        protected override void Awake()
        {
            base.Awake();
            AddSoundListener();

            if (CDTimer > 0)
            {
                this.onClick.AddListener(CDControl);
            }

            _textColorTweener = GetComponents<BtnTextColorTweener>();
        }

        public void SetBtnNeedSound(bool needSound)
        {
            if(needSound)
                AddSoundListener();
            else
                RemoveSoundListener();
        }

        public void SetBtnSound(string sound, bool needSound = true)
        {
            if (!string.IsNullOrEmpty(sound))
                _btnSound = sound;
            SetBtnNeedSound(needSound);
        }

        private void PlaySound()
        {
            if (string.IsNullOrEmpty(_btnSound))
            {
                _btnSound = DEFAULT_BTN_SOUND;
            }

            if (string.IsNullOrEmpty(_btnSound)){
                return;
            }

            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PlayerSound(_btnSound, 0.8f);
            }
        }

        private void AddSoundListener()
        {
            if (!_hasAddListener)
            {
                this.onClick.AddListener(PlaySound);
            }
            _hasAddListener = true;
        }

        private void RemoveSoundListener()
        {

            if (_hasAddListener)
            {
                this.onClick.RemoveListener(PlaySound);
            }
            _hasAddListener = false;
        }

        private void CDControl()
        {
            // Blocking raycasts keeps further pointer clicks off the button until EnableBtnClick
            // runs; removing the old timer first restarts the full cooldown.
            image.raycastTarget = false;
            Scheduler.Instance.RemoveTimer(EnableBtnClick);
            Scheduler.Instance.AddTimer(CDTimer, false, EnableBtnClick);
        }

        private void EnableBtnClick()
        {
            image.raycastTarget = true;
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            if (onHover != null)
                onHover(true);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            if (onHover != null)
                onHover(false);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (onPress != null)
                onPress(true);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (onPress != null)
                onPress(false);
        }

        protected override void OnDestroy()
        {
            RemoveSoundListener();

            if (CDTimer > 0)
            {
                this.onClick.RemoveListener(CDControl);
            }

            // Cancels a pending re-enable so the timer does not call back into a destroyed button.
            Scheduler.Instance.RemoveTimer(EnableBtnClick);
            base.OnDestroy();
        }

        private BtnTextColorTweener[] _textColorTweener;
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            
            if (_textColorTweener != null)
            {
                for (int i = 0; i < _textColorTweener.Length; i++)
                {
                    _textColorTweener[i].DoStateTransition((int)state, instant);
                }
            }
        }
    }
}
