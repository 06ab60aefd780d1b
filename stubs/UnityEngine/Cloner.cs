// Stand-in for Unity 4's Instantiate: copies a hierarchy with its components and their serialized
// fields (public or [SerializeField]; for the engine's own components every field that is not
// [NonSerialized]); references to objects inside the copied hierarchy point at the copies.
// Written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            EngineHost.BeginLoad();
            GameObject copy;
            try
            {
                copy = CloneObject(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                if (position.HasValue) copy.transform.position = position.Value;
                else copy.transform.position = source.transform.position;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                else copy.transform.rotation = source.transform.rotation;
                copy.transform.localScale = source.transform.lossyScale;
            }
            finally { EngineHost.EndLoadQuiet(); }
            EngineHost.Refresh(copy);
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParentKeepLocal(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
                EngineHost.ComponentAdded(cc);
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneObject(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Object).Assembly;
                    if (!serialized && !engine) continue;
                    f.SetValue(target, Copy(f.GetValue(source), map, 0));
                }
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy; Unity's serializer does not keep null in a
            // field of a custom [Serializable] class, and gives the copy a new instance of it
            // instead.
            if (value == null) return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsValueType || value is string || depth > 8) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Copy(item, map, depth + 1));
                return list;
            }
            if (type.IsSerializable && (type.Namespace == null || !type.Namespace.StartsWith("System")))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, type, map);
                return copy;
            }
            // Values of any other reference type, such as a Dictionary or a class without
            // [Serializable], are shared with the original here; Unity does not serialize such
            // fields, so its copy keeps what its own field initializers give.
            return value;
        }
    }
}
