// Stand-in for Unity's serializer as Instantiate and AddComponent use it: serialized fields, empty defaults, deep copy with re-pointing.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            // Delegate fields count as serialized here, so Instantiate copies their reference into
            // the clone. Unity does not serialize delegates, so a clone's delegate fields keep
            // their default there.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        internal static object Create(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void FillNulls(object obj, int depth)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(obj);
                if (value == null)
                {
                    if (t == typeof(string))
                    {
                        f.SetValue(obj, "");
                    }
                    else if (t.IsArray)
                    {
                        f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                    }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(obj, Activator.CreateInstance(t));
                    }
                    else if (IsSerializableClass(t) && depth < 7)
                    {
                        value = Create(t);
                        f.SetValue(obj, value);
                    }
                }
                if (value != null && IsSerializableClass(t) && depth < 7)
                {
                    FillNulls(value, depth + 1);
                }
            }
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            Type t = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return result;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    result.Add(CopyValue(item, map, depth));
                }
                return result;
            }
            if (IsSerializableClass(t) && depth < 7)
            {
                object result = Create(t);
                CopyFields(value, result, map, depth + 1);
                return result;
            }
            return value;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(source, map, sources);
            foreach (Component src in sources)
            {
                CopyFields(src, map[src], map, 0);
            }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (Component src in sources)
            {
                if (map[src] is Behaviour b)
                {
                    Engine.Added(b, false);
                }
            }
            Engine.RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeFlag = source.activeFlag;
            go.hideFlags = source.hideFlags;
            map[source] = go;
            foreach (Component src in source.components)
            {
                Component copy;
                if (src is Transform)
                {
                    copy = go.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(src.GetType(), true);
                    copy.Attach(go);
                    go.components.Add(copy);
                }
                map[src] = copy;
                sources.Add(src);
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map, sources).transform.SetParentRaw(go.transform);
            }
            return go;
        }
    }
}
