// Stand-in for the Unity engine: Object.Instantiate. Clones the whole GameObject hierarchy (also when
// given a component, whose match on the clone is returned), names the root "X(Clone)", copies the
// serialized state and remaps references that point inside the cloned hierarchy, then runs
// Awake/OnEnable on the clone before returning.
// Copied state: for the game's scripts, what Unity serializes (public or [SerializeField] fields of
// serializable types; lists, arrays and [Serializable] classes copied deep). For stand-in
// components (this assembly), every instance field except readonly, [NonSerialized] and delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Assembly s_Stubs = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.MemberwiseCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            var clone = CloneTree(srcGo, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
            clone.name = srcGo.name + "(Clone)";

            var src = srcGo.transform;
            var t = clone.transform;
            if (position.HasValue)
            {
                if (parent != null) t.SetParent(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent != null && !worldStays)
                t.SetParent(parent, false);
            else
            {
                t.localPosition = src.position;
                t.localRotation = src.rotation;
                if (parent != null) t.SetParent(parent, true);
            }
            EngineLoop.ActivateTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in src.transform.m_Children)
            {
                var cc = CloneTree(child.m_GameObject, map, pairs);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }

        static bool Stops(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; !Stops(t); t = t.BaseType)
            {
                bool stub = t.Assembly == s_Stubs;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Any value type passes Serializable here, and so do nested lists and jagged
                    // arrays, while Unity's serializer skips structs without [Serializable], lists
                    // of lists and arrays of arrays, leaving those fields as the constructor set
                    // them.
                    if (!stub && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    if (CopyValue(f.GetValue(src), map, depth, out var value)) f.SetValue(dst, value);
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t != typeof(object) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        // The copy of one field's value; false when the field keeps what the constructor gave it.
        static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            // A null list, array or [Serializable] class field stays null on the clone here, while
            // Unity's serializer gives an empty list or array or a new default instance.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (v is Delegate) return false;
            var type = v.GetType();
            // A struct is copied whole, so references it holds to objects inside the cloned
            // hierarchy keep pointing at the original, whereas Unity remaps them to the clone.
            if (type.IsValueType) return true;
            if (v is Array a)
            {
                var arr = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, depth, out var e)) arr.SetValue(e, i);
                result = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(CopyValue(item, map, depth, out var e) ? e : null);
                result = list;
                return true;
            }
            // Past seven levels of nested classes a field keeps its constructor value here, while
            // Unity's serialization depth limit is ten.
            if (v is ICollection || depth >= 7) return false;
            if (type.Assembly == s_Stubs || type.IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, copy, type, map, depth + 1);
                result = copy;
                return true;
            }
            return true;
        }
    }
}
