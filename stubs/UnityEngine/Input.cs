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
        private static bool _down;
        private static bool _releasedThisFrame;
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
            _releasedThisFrame = !_fingerDown && _wasDown;
            _keysDown.UnionWith(_keysPending);
            _keysPending.Clear();
        }

        internal static void EndFrame()
        {
            _wasDown = _down;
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

        // The finger counts during the frame it is lifted.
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
            return new Touch(_fingerPosition);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }
    }

    public struct Touch
    {
        private readonly Vector2 _position;

        internal Touch(Vector2 position)
        {
            _position = position;
        }

        public Vector2 position { get { return _position; } }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
