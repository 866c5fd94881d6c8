// Stand-in for Unity's Component and Behaviour (UnityEngine): the object a component sits on, the lookups that
// forward to it, and the enabled flag (turning it on or off sends OnEnable/OnDisable as Unity does).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        // Lifecycle of the scripts' messages (only MonoBehaviours get them).
        internal bool _awoken;
        internal bool _enableSent;
        internal bool _started;

        // Made by the placeholder rule: the unwritten scene had this script's references wired in the editor, so
        // each empty serialized field of the game's own scripts (not [HideInInspector]) that holds a GameObject,
        // a Transform or a concrete component gets a placeholder child named after the field (with that component),
        // or the component of that type that its own object already holds. Returns the children it made, by field.
        internal virtual Dictionary<FieldInfo, GameObject> MadeOnPlaceholder()
        {
            Dictionary<FieldInfo, GameObject> made = new Dictionary<FieldInfo, GameObject>();
            foreach (FieldInfo field in Cloner.SerializedFields(GetType()))
            {
                Type type = field.FieldType;
                if (field.DeclaringType.Assembly == typeof(Component).Assembly || field.IsDefined(typeof(HideInInspector), false)
                    || !(field.GetValue(this) as Object == null))
                {
                    continue;
                }
                if (type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && GameObject.CanAdd(type)) && !typeof(Transform).IsAssignableFrom(type))
                {
                    continue;
                }
                // Unity leaves an unwired field null. Here a Transform field never gets its own
                // object's transform; it always gets a child named after the field.
                Component own = typeof(Transform).IsAssignableFrom(type) ? null : _gameObject._components.Find(c => c != this && type.IsInstanceOfType(c));
                if (own != null)
                {
                    field.SetValue(this, own);
                    continue;
                }
                bool had = _gameObject._transform._children.Exists(c => c.name == field.Name && !c._gameObject._destroyed);
                GameObject child = transform.Find(field.Name).gameObject;
                if (!had)
                {
                    made[field] = child;
                }
                object value = child;
                if (type != typeof(GameObject))
                {
                    value = child.Existing(type) ?? child.AddComponent(type);
                }
                field.SetValue(this, value);
            }
            return made;
        }

        // After Awake: a child made for a field that the script then pointed elsewhere (it looked its own up) goes.
        internal void DropUnusedPlaceholders(Dictionary<FieldInfo, GameObject> made)
        {
            foreach (KeyValuePair<FieldInfo, GameObject> pair in made)
            {
                object value = pair.Key.GetValue(this);
                GameObject held = value is Component c ? c._gameObject : value as GameObject;
                if (held != pair.Value)
                {
                    DestroyImmediate(pair.Value);
                }
            }
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        internal override string GetName()
        {
            return _gameObject.name;
        }

        internal override void SetName(string value)
        {
            _gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>();
        }

    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                EngineHost.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && _gameObject.activeInHierarchy; }
        }
    }
}
