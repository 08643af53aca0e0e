// Stand-in for the Unity engine: Object.Instantiate (deep copy of a hierarchy, references inside it remapped).
// Copied as Unity serializes: public fields and [SerializeField] ones (inherited too), not [NonSerialized],
// of simple types, engine structs, engine objects, arrays, List<T> and [Serializable] classes; the private
// fields of the engine's own components count as serialized. Other fields keep what the constructor set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            int template = Engine.s_TemplateMode;
            Engine.s_TemplateMode = 0;
            Engine.s_Suspend++;
            GameObject clone;
            try
            {
                clone = CopyTree(srcGo, map, pairs);
                clone.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
                Transform t = clone.transform;
                if (parent != null)
                {
                    t.SetParentRaw(parent);
                    if (worldSpace && !position.HasValue)
                    {
                        t.position = srcGo.transform.position;
                        t.rotation = srcGo.transform.rotation;
                    }
                }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }
            finally
            {
                Engine.s_Suspend--;
                Engine.s_TemplateMode = template;
            }
            Engine.Refresh(clone);
            if (original is Component) return map[original];
            return clone;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component copy = Engine.AddComponent(go, c.GetType(), false);
                if (copy == null) continue;
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            go.m_Transform.CopyLocal(src.m_Transform);
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject cc = CopyTree(child.m_GameObject, map, pairs);
                cc.m_Transform.SetParentRaw(go.m_Transform);
            }
            return go;
        }

        // ---- field rules ----
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] found;
            if (s_Fields.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (!(f.IsPublic || engine || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (!IsSerializable(f.FieldType, engine)) continue;
                    list.Add(f);
                }
            }
            found = list.ToArray();
            s_Fields[type] = found;
            return found;
        }

        static bool IsSerializable(Type t, bool engineField)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == typeof(Object).Assembly) return !typeof(Delegate).IsAssignableFrom(t);
            // Here an array or List whose elements are themselves arrays or Lists still counts and
            // is deep-copied. Unity's serializer skips jagged arrays and nested collections, so
            // there such fields are not copied.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), engineField);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], engineField);
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy. Unity's serializer cannot store null for an
            // array, a list or a [Serializable] class field, so in Unity the copy gets an empty
            // array, an empty list or a new instance instead.
            if (v == null) return null;
            Object uo = v as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Type et = t.GetElementType();
                Array r = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)v;
                Type et = t.GetGenericArguments()[0];
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object o in a) r.Add(CopyValue(o, et, map, depth + 1));
                return r;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
            if (depth > 10) return null;
            object copy = t.IsValueType ? Activator.CreateInstance(t) : NewInstance(t);
            if (copy == null) return v;
            foreach (FieldInfo f in SerializedFields(t))
                f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
            return copy;
        }

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }
    }
}
