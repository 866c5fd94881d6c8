// Stand-in for DOTween (DG.Tweening): an own small replacement written from the callers. Tweens advance on
// EngineHost.Tick by Time.deltaTime (Time.unscaledDeltaTime after SetUpdate(true)), end exactly at their end value,
// then fire OnComplete once. A tween whose target is destroyed is dropped without completing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        InCirc,
        OutCirc,
        InBack,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Incremental
    }

    public enum RotateMode
    {
        Fast
    }

    public abstract class Tween
    {
        private static readonly List<Tween> _running = new List<Tween>();

        internal Ease _ease = Ease.OutQuad;
        internal float _delay;
        internal int _loops = 1;
        internal LoopType _loopType = LoopType.Restart;
        internal bool _unscaled;
        internal TweenCallback _onComplete;
        internal bool _active = true;

        private readonly float _duration;
        private bool _started;
        private float _elapsed;

        static Tween()
        {
            EngineHost.Tick += Update;
        }

        internal Tween(float duration)
        {
            _duration = duration;
            _running.Add(this);
        }

        internal abstract bool TargetGone { get; }

        // Reads the start values (when the tween starts, after its delay).
        internal abstract void Begin();

        // Sets the value at eased position t of loop number loop.
        internal abstract void Apply(int loop, float t);

        private static void Update()
        {
            if (_running.Count == 0)
            {
                return;
            }
            Tween[] now = _running.ToArray();
            for (int i = 0; i < now.Length; i++)
            {
                Tween tween = now[i];
                if (!tween._active)
                {
                    continue;
                }
                try
                {
                    tween.Step(tween._unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    tween.Stop();
                }
            }
        }

        private void Step(float dt)
        {
            if (TargetGone)
            {
                Stop();
                return;
            }
            if (_delay > 0)
            {
                _delay -= dt;
                if (_delay > 0)
                {
                    return;
                }
                dt = -_delay;
                _delay = 0;
            }
            if (!_started)
            {
                _started = true;
                Begin();
            }
            _elapsed += dt;
            if (_loops >= 0 && _elapsed >= _duration * Math.Max(_loops, 1))
            {
                Complete();
                return;
            }
            int loop = (int)(_elapsed / _duration);
            Apply(loop, Eased((_elapsed - loop * _duration) / _duration));
        }

        internal void Finish(bool complete)
        {
            if (!_active)
            {
                return;
            }
            if (!complete || TargetGone)
            {
                Stop();
                return;
            }
            if (!_started)
            {
                _started = true;
                Begin();
            }
            Complete();
        }

        private void Complete()
        {
            int lastLoop = _loops >= 0 ? Math.Max(_loops, 1) - 1 : (int)(_elapsed / _duration);
            Apply(lastLoop, 1f);
            Stop();
            if (_onComplete != null)
            {
                try
                {
                    _onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void Stop()
        {
            _active = false;
            _running.Remove(this);
        }

        private float Eased(float t)
        {
            const float back = 1.70158f;
            switch (_ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.InCirc:
                    return 1f - MathF.Sqrt(1f - t * t);
                case Ease.OutCirc:
                    return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InBack:
                    return t * t * ((back + 1f) * t - back);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((back + 1f) * t + back) + 1f;
                default:
                    return t * (2f - t);
            }
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly Func<float[]> _get;
        private readonly Action<float[]> _set;
        private readonly float[] _end;
        private readonly bool _angles;
        private readonly int _vibrato;
        private readonly float _elasticity;
        private float[] _start;
        private float[] _change;

        // A tween from the target's current value to end; angles: the change takes the shortest way round (RotateMode.Fast).
        internal Tweener(UnityEngine.Object target, float duration, Func<float[]> get, Action<float[]> set, float[] end, bool angles = false)
            : base(duration)
        {
            _target = target;
            _get = get;
            _set = set;
            _end = end;
            _angles = angles;
        }

        // A punch: the value swings by punch around where it is, vibrato times, and comes back.
        internal Tweener(UnityEngine.Object target, float duration, Func<float[]> get, Action<float[]> set, float[] punch, int vibrato, float elasticity)
            : this(target, duration, get, set, punch)
        {
            _vibrato = vibrato;
            _elasticity = elasticity;
        }

        internal override bool TargetGone
        {
            get { return _target == null; }
        }

        internal override void Begin()
        {
            _start = _get();
            _change = new float[_start.Length];
            for (int i = 0; i < _start.Length; i++)
            {
                float change = _vibrato > 0 ? _end[i] : _end[i] - _start[i];
                if (_angles)
                {
                    change = ((change % 360f) + 360f) % 360f;
                    if (change > 180f)
                    {
                        change -= 360f;
                    }
                }
                _change[i] = change;
            }
        }

        internal override void Apply(int loop, float t)
        {
            float part = t;
            if (_vibrato > 0)
            {
                part = (1f - t) * MathF.Sin(t * _vibrato * MathF.PI);
                if (part < 0)
                {
                    part *= _elasticity;
                }
            }
            if (_loopType == LoopType.Incremental)
            {
                part += loop;
            }
            float[] value = new float[_start.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = _start[i] + _change[i] * part;
            }
            if (t >= 1f && _vibrato == 0 && _loopType != LoopType.Incremental && !_angles)
            {
                Array.Copy(_end, value, value.Length);
            }
            _set(value);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t._delay = delay;
            return t;
        }

        // loops -1 = forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t._loops = loops;
            t._loopType = loopType;
            return t;
        }

        // true = runs on unscaled time (goes on while Time.timeScale is 0).
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t._unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // complete = true: jumps to the end and fires OnComplete first. A tween never made is ignored, as DOTween does.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.Finish(complete);
            }
        }

        public static bool IsPlaying(this Tween t)
        {
            return t._active;
        }
    }
}
