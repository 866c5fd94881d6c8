// Stand-in for Unity's Input (UnityEngine): one finger, put down, moved and lifted by the host (EngineHost.Touch /
// Release), seen as both a touch and mouse button 0; the back key (EngineHost.Back) as KeyCode.Escape for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        private static bool _fingerDown;
        private static Vector2 _fingerPosition;
        private static bool _wasDown;
        private static Vector2 _lastPosition;
        private static bool _down;
        private static bool _pressedThisFrame;
        private static bool _releasedThisFrame;
        private static Vector2 _delta;
        private static readonly HashSet<KeyCode> _keysPending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        internal static void SetFinger(bool down, Vector2 position)
        {
            _fingerDown = down;
            _fingerPosition = position;
        }

        internal static void PressKey(KeyCode key)
        {
            _keysPending.Add(key);
        }

        // What the frame sees: the finger's state against the last frame's.
        internal static void BeginFrame()
        {
            _down = _fingerDown;
            _pressedThisFrame = _fingerDown && !_wasDown;
            _releasedThisFrame = !_fingerDown && _wasDown;
            _delta = _fingerDown && _wasDown ? _fingerPosition - _lastPosition : Vector2.zero;
            _keysDown.Clear();
            _keysDown.UnionWith(_keysPending);
            _keysPending.Clear();
        }

        internal static void EndFrame()
        {
            _wasDown = _down;
            _lastPosition = _fingerPosition;
            _keysDown.Clear();
        }

        public static Vector3 mousePosition
        {
            get { return new Vector3(_fingerPosition.x, _fingerPosition.y, 0f); }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _pressedThisFrame;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _releasedThisFrame;
        }

        // The finger counts during the frame it is lifted (phase Ended).
        public static int touchCount
        {
            get { return _down || _releasedThisFrame ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0)
            {
                throw new System.ArgumentException("Index out of bounds.");
            }
            TouchPhase phase = _pressedThisFrame ? TouchPhase.Began
                : _releasedThisFrame ? TouchPhase.Ended
                : _delta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch(0, _fingerPosition, phase);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }
    }

    public struct Touch
    {
        private readonly int _fingerId;
        private readonly Vector2 _position;
        private readonly TouchPhase _phase;

        internal Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            _fingerId = fingerId;
            _position = position;
            _phase = phase;
        }

        public int fingerId { get { return _fingerId; } }
        public Vector2 position { get { return _position; } }
        public TouchPhase phase { get { return _phase; } }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
