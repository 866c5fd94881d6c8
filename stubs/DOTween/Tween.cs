// Stand-in for DOTween (DG.Tweening): an own small replacement written from the callers. Tweens advance on
// EngineHost.Tick by Time.deltaTime (Time.unscaledDeltaTime after SetUpdate(true)), end exactly at their end value,
// then fire OnComplete once. A tween whose target is destroyed is dropped without completing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only seven of DOTween's eases exist here. DOTween's Ease also has the InOut forms and
    /// families such as Elastic and Bounce.
    /// </summary>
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

    /// <summary>
    /// No Yoyo, which DOTween's LoopType also offers.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Incremental
    }

    /// <summary>
    /// Only Fast. DOTween also has FastBeyond360, WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast
    }

    public sealed class Tweener
    {
        private static readonly List<Tweener> _running = new List<Tweener>();

        internal Ease _ease = Ease.OutQuad;
        internal float _delay;
        internal int _loops = 1;
        internal LoopType _loopType = LoopType.Restart;
        internal bool _unscaled;
        internal TweenCallback _onComplete;
        internal bool _active = true;

        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Func<float[]> _get;
        private readonly Action<float[]> _set;
        private readonly float[] _end;
        private readonly bool _angles;
        private readonly int _vibrato;
        private float _elapsed;
        private float[] _start;
        private float[] _change;

        static Tweener()
        {
            EngineHost.Tick += Update;
        }

        // A tween from the target's current value to end; angles: the change takes the shortest way round (RotateMode.Fast).
        internal Tweener(UnityEngine.Object target, float duration, Func<float[]> get, Action<float[]> set, float[] end, bool angles = false)
        {
            _target = target;
            _duration = duration;
            _get = get;
            _set = set;
            _end = end;
            _angles = angles;
            _running.Add(this);
        }

        // A punch: the value swings by punch around where it is, vibrato times, and comes back.
        internal Tweener(UnityEngine.Object target, float duration, Func<float[]> get, Action<float[]> set, float[] punch, int vibrato)
            : this(target, duration, get, set, punch)
        {
            _vibrato = vibrato;
        }

        private static void Update()
        {
            foreach (Tweener tween in _running.ToArray())
            {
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
            if (_target == null)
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
            if (!complete || _target == null)
            {
                Stop();
                return;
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

        // Sets the value at eased position t of loop number loop; the first call (when the tween starts, after its
        // delay) reads the start values.
        private void Apply(int loop, float t)
        {
            if (_start == null)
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
            float part = t;
            if (_vibrato > 0)
            {
                part = (1f - t) * MathF.Sin(t * _vibrato * MathF.PI);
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

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            t._ease = ease;
            return t;
        }

        public static Tweener SetDelay(this Tweener t, float delay)
        {
            t._delay = delay;
            return t;
        }

        // loops -1 = forever.
        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
        {
            t._loops = loops;
            t._loopType = loopType;
            return t;
        }

        // true = runs on unscaled time (goes on while Time.timeScale is 0).
        public static Tweener SetUpdate(this Tweener t, bool isIndependentUpdate)
        {
            t._unscaled = isIndependentUpdate;
            return t;
        }

        public static Tweener OnComplete(this Tweener t, TweenCallback action)
        {
            t._onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // complete = true: jumps to the end and fires OnComplete first. A tween never made is ignored, as DOTween does.
        public static void Kill(this Tweener t, bool complete = false)
        {
            if (t != null)
            {
                t.Finish(complete);
            }
        }

        public static bool IsPlaying(this Tweener t)
        {
            return t._active;
        }
    }
}
