// Stand-in for Unity's GameObject (UnityEngine): active flags, components (Awake/OnEnable when added to an active
// object; [RequireComponent] honoured), is-T lookups, SendMessage and Find. A placeholder (an object of the
// unwritten scene or of missing art, its children and clones) makes what the code looks up: a missing child
// (Transform.Find) and a missing concrete component (GetComponent<T>).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly Transform _transform;
        internal bool _activeSelf = true;
        internal bool _placeholder;
        internal bool _sceneRoot;

        public GameObject(string name)
            : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        // An object of the scene (a new root) or, when inScene is false, of an asset (a prefab, a placeholder asset).
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            _transform = new RectTransform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (inScene)
            {
                EngineHost.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // In the scene (not a prefab asset) and not destroyed.
        internal bool InScene
        {
            get { return !_destroyed && _transform.root._gameObject._sceneRoot; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            EngineHost.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Add(componentType, false);
        }

        // onPlaceholder: made by the placeholder rule, it is first set up as the unwritten scene had it.
        private Component Add(Type componentType, bool onPlaceholder)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return _transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = EngineHost.NewComponent(componentType, this);
            _components.Add(component);
            Dictionary<System.Reflection.FieldInfo, GameObject> made = onPlaceholder ? component.MadeOnPlaceholder() : null;
            EngineHost.RefreshComponent(component);
            if (made != null)
            {
                component.DropUnusedPlaceholders(made);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component found = Existing(type);
            if (found == null && _placeholder && !_destroyed && CanAdd(type))
            {
                return Add(type, true);
            }
            return found;
        }

        // The component of that type that the object holds (nothing is made, even on a placeholder).
        internal Component Existing(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component) && !component._destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Depth first, this object first; active objects only.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(this, found, false);
            }
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool selfOnly)
        {
            foreach (Component component in go._components.ToArray())
            {
                if (component is T && !component._destroyed)
                {
                    found.Add((T)(object)component);
                }
            }
            if (selfOnly)
            {
                return;
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                if (child._gameObject._activeSelf)
                {
                    Collect(child._gameObject, found, false);
                }
            }
        }

        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        // Calls the method on every script of the object (disabled ones too, as Unity); inactive objects get nothing.
        public void SendMessage(string methodName, object value)
        {
            if (_destroyed || !activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component component in _components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && !script._destroyed && EngineHost.Call(script, methodName, value))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
            }
        }

        // "/X" a root, "a/b" a path, "name" any active object. A root that is not found becomes a placeholder root.
        public static GameObject Find(string name)
        {
            string path = name.StartsWith("/", StringComparison.Ordinal) ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? "" : path.Substring(slash + 1);
            foreach (GameObject root in EngineHost.Roots)
            {
                if (root.name == first && root._activeSelf)
                {
                    return Active(root._transform.Find(rest));
                }
            }
            if (!name.StartsWith("/", StringComparison.Ordinal))
            {
                foreach (GameObject root in EngineHost.Roots)
                {
                    GameObject named = FindNamed(root, first);
                    if (named != null)
                    {
                        return Active(named._transform.Find(rest));
                    }
                }
            }
            GameObject placeholder = new GameObject(first);
            placeholder._placeholder = true;
            return Active(placeholder._transform.Find(rest));
        }

        private static GameObject Active(Transform found)
        {
            return found != null && found._gameObject.activeInHierarchy ? found._gameObject : null;
        }

        // The first active object of that name, depth first.
        private static GameObject FindNamed(GameObject go, string name)
        {
            if (!go._activeSelf)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                GameObject found = FindNamed(child._gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
