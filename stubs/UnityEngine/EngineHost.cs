// Stand-in for the Unity engine's player loop and scene (the core part; the UI part is in stubs/UnityEngine.UI):
// the scene's roots, the scripts' messages called by name, Destroy at the end of the frame, Invoke timers,
// coroutines, and what the host delivers (pointer, back key, going to the background, contacts). One Frame() is
// one frame of 1/60 s: time, Start of new scripts, fixed steps (FixedUpdate, then bodies move), Update, Invoke
// timers, coroutines, Tick (tweens), LateUpdate, pending Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public const float FrameSeconds = 1f / 60f;

        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<InvokeTimer> _invokes = new List<InvokeTimer>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static float _fixedPending;

        // Raised once a frame after Update, Invoke timers and coroutines, before LateUpdate (tweens run here).
        public static event Action Tick;

        // Set by Application.Quit().
        public static bool QuitRequested { get; internal set; }

        // The roots of the scene, in order (a copy).
        public static IEnumerable<GameObject> Roots
        {
            get { return _roots.ToArray(); }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!_roots.Contains(go))
            {
                _roots.Add(go);
            }
            go._sceneRoot = true;
        }

        internal static void RemoveRoot(GameObject go)
        {
            _roots.Remove(go);
            go._sceneRoot = false;
        }

        // ---- the frame loop ----

        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            List<MonoBehaviour> scripts = LiveScripts();
            StartNewScripts(scripts);

            _fixedPending += Time.deltaTime;
            // The small allowance keeps float drift from skipping a step. With a fixedDeltaTime of
            // 0.02, the 1/60 s frames run one fixed step in five frames out of six, and the first
            // frame gets none: 50 steps a second.
            while (_fixedPending >= Time.fixedDeltaTime - 1E-6f)
            {
                _fixedPending -= Time.fixedDeltaTime;
                Time._inFixedStep = true;
                try
                {
                    SendToStarted(LiveScripts(), "FixedUpdate");
                    foreach (Component body in SceneComponents(typeof(Rigidbody2D)))
                    {
                        ((Rigidbody2D)body).Step(Time.fixedDeltaTime);
                    }
                }
                finally
                {
                    Time._inFixedStep = false;
                }
                Time._fixedTime += Time.fixedDeltaTime;
            }

            SendToStarted(scripts, "Update");
            RunInvokes();
            RunCoroutines();
            RaiseTick();
            SendToStarted(scripts, "LateUpdate");
            ApplyDestroys();
            Input.EndFrame();
        }

        // Runs frames for that many seconds of frames (at least one).
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        // Enabled scripts of active scene objects, in hierarchy order.
        private static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (Component component in SceneComponents(typeof(MonoBehaviour)))
            {
                if (((MonoBehaviour)component).enabled)
                {
                    scripts.Add((MonoBehaviour)component);
                }
            }
            return scripts;
        }

        private static bool IsLive(MonoBehaviour script)
        {
            return !script._destroyed && script.enabled && script._gameObject.activeInHierarchy && script._gameObject.InScene;
        }

        private static void StartNewScripts(List<MonoBehaviour> scripts)
        {
            // Scripts made by a Start get theirs in the same pass.
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour script in scripts.ToArray())
                {
                    if (!script._started && script._enableSent && IsLive(script))
                    {
                        script._started = true;
                        any = true;
                        Call(script, "Start", null);
                    }
                }
                if (any)
                {
                    scripts.Clear();
                    scripts.AddRange(LiveScripts());
                }
            }
        }

        private static void SendToStarted(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (script._started && IsLive(script))
                {
                    Call(script, message, null);
                }
            }
        }

        private static void RaiseTick()
        {
            Action tick = Tick;
            if (tick == null)
            {
                return;
            }
            foreach (Action handler in tick.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // ---- messages ----

        // Calls the message on the script if it has one (public or not, with one argument or none); true if it had.
        // An exception is logged and the frame goes on.
        internal static bool Call(MonoBehaviour script, string message, object value)
        {
            MethodInfo method = FindMessage(script.GetType(), message);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                IEnumerator routine = method.Invoke(script, args) as IEnumerator;
                // Only Start's routine is run. Unity also runs collision and trigger messages
                // written as coroutines, but their routine is dropped here.
                if (routine != null && message == "Start")
                {
                    StartCoroutine(script, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                _messages[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(message, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == message && method.GetParameters().Length <= 1 && !method.IsGenericMethodDefinition)
                    {
                        // (a virtual one dispatches to the override when invoked)
                        found = method;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            byName[message] = found;
            return found;
        }

        internal static Component NewComponent(Type type, GameObject go)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = go;
            return component;
        }

        // Brings a component's messages in line with its object: Awake when first live, OnEnable/OnDisable as it
        // turns on and off. Only scripts of scene objects get messages.
        internal static void RefreshComponent(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script == null || script._destroyed)
            {
                return;
            }
            GameObject go = script._gameObject;
            bool live = go.InScene && go.activeInHierarchy;
            if (live && !script._awoken)
            {
                script._awoken = true;
                Call(script, "Awake", null);
                live = go.InScene && go.activeInHierarchy;
            }
            if (script._destroyed)
            {
                return;
            }
            bool on = live && script.enabled;
            if (on && !script._enableSent)
            {
                script._enableSent = true;
                Call(script, "OnEnable", null);
            }
            else if (!on && script._enableSent)
            {
                script._enableSent = false;
                Call(script, "OnDisable", null);
            }
        }

        // The object and its children, parents first.
        internal static void RefreshTree(GameObject go)
        {
            foreach (Component component in go._components.ToArray())
            {
                RefreshComponent(component);
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                RefreshTree(child._gameObject);
            }
        }

        // Components of the type on active scene objects, in hierarchy order.
        internal static IEnumerable<Component> SceneComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in Roots)
            {
                found.AddRange(Array.FindAll(root.GetComponentsInChildren<Component>(), type.IsInstanceOfType));
            }
            return found;
        }

        // ---- Destroy ----

        internal static void DestroyLater(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed)
            {
                return;
            }
            _toDestroy.Add(obj);
        }

        // Destroys asked for by an OnDestroy go in the same pass.
        private static void ApplyDestroys()
        {
            while (_toDestroy.Count > 0)
            {
                Object obj = _toDestroy[0];
                _toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                DisableTree(go);
                DestroyTree(go);
                if (go._transform._parent != null)
                {
                    go._transform._parent._children.Remove(go._transform);
                }
                else
                {
                    _roots.Remove(go);
                }
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            }
            else if (component != null)
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && script._enableSent)
                {
                    script._enableSent = false;
                    Call(script, "OnDisable", null);
                }
                if (script != null && script._awoken)
                {
                    Call(script, "OnDestroy", null);
                }
                component._destroyed = true;
                component._gameObject._components.Remove(component);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component component in go._components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && script._enableSent)
                {
                    script._enableSent = false;
                    Call(script, "OnDisable", null);
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                DisableTree(child._gameObject);
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component component in go._components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && script._awoken && !script._destroyed)
                {
                    Call(script, "OnDestroy", null);
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                DestroyTree(child._gameObject);
            }
            foreach (Component component in go._components)
            {
                component._destroyed = true;
            }
            go._destroyed = true;
        }

        // ---- Invoke ----

        private sealed class InvokeTimer
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add(new InvokeTimer { Owner = owner, Method = method, Due = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.Owner == owner && i.Method == method);
        }

        private static void RunInvokes()
        {
            foreach (InvokeTimer timer in _invokes.ToArray())
            {
                if (timer.Owner._destroyed)
                {
                    _invokes.Remove(timer);
                    continue;
                }
                if (timer.Due > Time.time || !_invokes.Contains(timer))
                {
                    continue;
                }
                _invokes.Remove(timer);
                if (!Call(timer.Owner, timer.Method, null))
                {
                    Debug.LogError("Trying to Invoke method: " + timer.Owner.GetType().Name + "." + timer.Method + " couldn't be called.");
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return coroutine;
            }
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                // A coroutine stops with its script's object (destroyed or deactivated).
                if (coroutine._owner._destroyed || !coroutine._owner._gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(coroutine);
                    continue;
                }
                // one step a frame: a coroutine started in this frame's Update goes on in the next one
                if (coroutine._resumeAt > Time.time || coroutine._steppedFrame == Time.frameCount)
                {
                    continue;
                }
                Step(coroutine);
            }
        }

        // Runs the routine to its next yield and reads what it waits for (WaitForSeconds, or else a frame).
        private static void Step(Coroutine coroutine)
        {
            coroutine._resumeAt = -1f;
            coroutine._steppedFrame = Time.frameCount;
            bool more;
            try
            {
                more = coroutine._routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                _coroutines.Remove(coroutine);
                return;
            }
            // Any other yield, including a nested routine or a Coroutine, waits just one frame
            // here, whereas Unity waits for the nested one to end.
            WaitForSeconds wait = coroutine._routine.Current as WaitForSeconds;
            if (wait != null)
            {
                coroutine._resumeAt = Time.time + wait._seconds;
            }
        }

        // ---- what the host delivers ----

        // A finger on the screen at pixel (x, y) (y grows upwards), or moved there.
        public static void Touch(float x, float y)
        {
            Input.SetFinger(true, new Vector2(x, y));
        }

        // The finger leaves the screen.
        public static void Release()
        {
            Input.SetFinger(false, Input.mousePosition);
        }

        // The phone's back key: GetKeyDown(KeyCode.Escape) is true during the next frame.
        public static void Back()
        {
            Input.PressKey(KeyCode.Escape);
        }

        // The app goes to the background: OnApplicationPause(true), OnApplicationFocus(false) to every script.
        public static void Away()
        {
            SendToAll("OnApplicationPause", true);
            SendToAll("OnApplicationFocus", false);
        }

        // The app comes back: OnApplicationPause(false), OnApplicationFocus(true).
        public static void Return()
        {
            SendToAll("OnApplicationPause", false);
            SendToAll("OnApplicationFocus", true);
        }

        private static void SendToAll(string message, bool value)
        {
            foreach (MonoBehaviour script in LiveScripts())
            {
                if (IsLive(script))
                {
                    Call(script, message, value);
                }
            }
        }

        // A collision between a and b: each one's scripts get OnCollisionEnter2D with the other as the Collision2D.
        public static void Hit(GameObject a, GameObject b)
        {
            // Only the enter messages are sent; unlike Unity, no Stay or Exit follows.
            SendContact(a, "OnCollisionEnter2D", new Collision2D(b));
            SendContact(b, "OnCollisionEnter2D", new Collision2D(a));
        }

        // a enters b's trigger: OnTriggerEnter2D to the scripts of both, each with the other's Collider2D.
        public static void Enter(GameObject a, GameObject b)
        {
            Collider2D colliderA = ColliderOf(a);
            Collider2D colliderB = ColliderOf(b);
            SendContact(a, "OnTriggerEnter2D", colliderB);
            SendContact(b, "OnTriggerEnter2D", colliderA);
        }

        private static Collider2D ColliderOf(GameObject go)
        {
            // A missing collider is added to the object and stays there, so later GetComponent
            // calls find it.
            return (Collider2D)(go.Existing(typeof(Collider2D)) ?? go.AddComponent(typeof(Collider2D)));
        }

        // Contacts reach disabled scripts too (as Unity), but not inactive or destroyed objects.
        private static void SendContact(GameObject go, string message, object value)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go._components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && !script._destroyed)
                {
                    Call(script, message, value);
                }
            }
        }

        // ---- paths ----

        // The active scene object whose path is pathSuffix or ends with "/" + pathSuffix (the last one in
        // hierarchy order); null when none. Nothing is made.
        public static GameObject FindByPath(string pathSuffix)
        {
            GameObject found = null;
            foreach (GameObject root in Roots)
            {
                MatchPath(root, root.name, pathSuffix, ref found);
            }
            return found;
        }

        private static void MatchPath(GameObject go, string path, string suffix, ref GameObject found)
        {
            if (!go._activeSelf || go._destroyed)
            {
                return;
            }
            if (path == suffix || path.EndsWith("/" + suffix, StringComparison.Ordinal))
            {
                found = go;
            }
            foreach (Transform child in go._transform._children)
            {
                MatchPath(child._gameObject, path + "/" + child.name, suffix, ref found);
            }
        }

        // Names from the root joined by '/'.
        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go._transform._parent; t != null; t = t._parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }
    }
}
