// Stand-in for Unity's Time (UnityEngine): game time advanced by EngineHost.Frame, 1/60 s a frame; deltaTime is
// scaled by timeScale (and is fixedDeltaTime inside FixedUpdate); unscaled values ignore timeScale.
namespace UnityEngine
{
    public class Time
    {
        internal static bool _inFixedStep;
        internal static float _fixedTime;
        private static float _deltaTime;
        private static float _unscaledDeltaTime;
        private static float _time;
        private static float _unscaledTime;
        private static int _frameCount;
        private static float _timeScale = 1f;
        private static float _fixedDeltaTime = 0.02f;

        internal static void BeginFrame()
        {
            _frameCount++;
            _unscaledDeltaTime = EngineHost.FrameSeconds;
            _deltaTime = EngineHost.FrameSeconds * _timeScale;
            _time += _deltaTime;
            _unscaledTime += _unscaledDeltaTime;
        }

        public static float deltaTime
        {
            get { return _inFixedStep ? _fixedDeltaTime : _deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return _unscaledDeltaTime; }
        }

        public static float time
        {
            get { return _inFixedStep ? _fixedTime : _time; }
        }

        public static float unscaledTime
        {
            get { return _unscaledTime; }
        }

        // The game's clock stands in for the wall clock, so runs repeat themselves.
        public static float realtimeSinceStartup
        {
            get { return _unscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return _time; }
        }

        public static int frameCount
        {
            get { return _frameCount; }
        }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return _fixedDeltaTime; }
        }
    }
}
