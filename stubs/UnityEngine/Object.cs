// Stand-in for Unity's Object (UnityEngine): name, the "destroyed equals null" rule, Destroy at the end of the frame,
// Instantiate (clones a hierarchy: components, serialized fields, references inside it remapped) and the finders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool _destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value ?? "";
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public override bool Equals(object other)
        {
            if (!ReferenceEquals(other, null) && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Applied at the end of the frame.
        public static void Destroy(Object obj)
        {
            EngineHost.DestroyLater(obj);
        }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineHost.DestroyNow(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        // The first component of `type` on an active object of the scene.
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component component in EngineHost.SceneComponents(type))
            {
                return component;
            }
            return null;
        }

        // Those on active objects, in an array of the element type itself (FindObjectsOfType(typeof(X)) as X[] works,
        // as in Unity).
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = new List<Component>(EngineHost.SceneComponents(type));
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array.SetValue(found[i], i);
            }
            return (Object[])array;
        }

    }
}
