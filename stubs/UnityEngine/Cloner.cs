// Stand-in for Unity's Instantiate (UnityEngine): clones an object's hierarchy with its components; the
// serialized fields (public or [SerializeField], not [NonSerialized] or readonly) are copied, references to
// objects inside the hierarchy point to their clones. The clone (named "<name>(Clone)") enters the scene and its
// active scripts get Awake and OnEnable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(sourceObject, map);
            clone.name = sourceObject.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }

            // Into the scene as a root, then the scripts wake up.
            EngineHost.AddRoot(clone);
            EngineHost.RefreshTree(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, false);
            clone._activeSelf = source._activeSelf;
            clone._placeholder = source._placeholder;
            clone.layer = source.layer;
            map[source] = clone;

            RectTransform from = (RectTransform)source._transform;
            RectTransform to = (RectTransform)clone._transform;
            to._localPosition = from._localPosition;
            to._localRotation = from._localRotation;
            to._localScale = from._localScale;
            to._sizeDelta = from._sizeDelta;
            to._anchorMin = from._anchorMin;
            to._anchorMax = from._anchorMax;
            to._pivot = from._pivot;
            map[from] = to;

            foreach (Component component in source._components)
            {
                if (component is Transform || component._destroyed)
                {
                    continue;
                }
                Component copy = EngineHost.NewComponent(component.GetType(), clone);
                clone._components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source._transform._children)
            {
                if (child._gameObject._destroyed)
                {
                    continue;
                }
                GameObject childClone = CloneTree(child._gameObject, map);
                childClone._transform._parent = to;
                to._children.Add(childClone._transform);
            }
            return clone;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
            {
                object value;
                if (TryCopy(field.GetValue(from), field.FieldType, map, out value))
                {
                    field.SetValue(to, value);
                }
            }
        }

        // What Unity would serialize of a value; false when it would not (the clone keeps its own).
        private static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = value as Object;
                Object mapped;
                copy = !ReferenceEquals(o, null) && map.TryGetValue(o, out mapped) ? mapped : value;
                return true;
            }
            if (type == typeof(string) || type.IsValueType)
            {
                copy = value;
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                // Element types are checked one level deep, so an array or list of lists is
                // copied, which Unity does not serialize. A null array or list keeps the clone's
                // own value, where Unity would give an empty one.
                if (value == null || !Serializable(element))
                {
                    return false;
                }
                Array source = (Array)value;
                Array array = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    TryCopy(source.GetValue(i), element, map, out item);
                    array.SetValue(item, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                if (value == null || !Serializable(element))
                {
                    return false;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object itemCopy;
                    TryCopy(item, element, map, out itemCopy);
                    list.Add(itemCopy);
                }
                copy = list;
                return true;
            }
            if (type.IsClass && type.IsSerializable && !type.IsAbstract)
            {
                // A null object of a serializable class keeps the clone's own value. Unity's
                // serializer keeps no such null and makes a new instance instead.
                if (value == null)
                {
                    return false;
                }
                // This builds the value's runtime type, so a subclass keeps its extra fields.
                // Unity serializes by the field's declared type and drops them.
                object instance = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, instance, map);
                copy = instance;
                return true;
            }
            return false;
        }

        private static bool Serializable(Type type)
        {
            return typeof(Object).IsAssignableFrom(type) || type == typeof(string) || type.IsValueType
                || (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type));
        }

        // Public or [SerializeField] instance fields of the class and its bases, not readonly or [NonSerialized].
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (_fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized)
                    {
                        continue;
                    }
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        list.Add(field);
                    }
                }
            }
            fields = list.ToArray();
            _fields[type] = fields;
            return fields;
        }
    }
}
