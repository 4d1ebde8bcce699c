// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy and the serializer's field defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_engine = typeof(Object).Assembly;
        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                // A ScriptableObject or other non-GameObject asset is copied here with a shallow
                // MemberwiseClone, so its lists, arrays and class fields stay shared with the
                // original and its non-serialized fields are copied too; Unity copies only the
                // serialized data, into new containers.
                Object asset = (Object)s_memberwise.Invoke(original, null);
                asset.m_id = Object.NextId();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(srcGo, map);
            copy.m_building = true;
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            copy.name = srcGo.name + "(Clone)";

            Transform t = copy.transform;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
                if (worldSpace)
                {
                    t.position = srcGo.transform.position;
                    t.rotation = srcGo.transform.rotation;
                }
            }
            else
            {
                EngineLoop.AddRoot(copy);
                t.m_localPosition = srcGo.transform.position;
                t.m_localRotation = srcGo.transform.rotation;
            }
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;
            copy.m_building = false;
            Lifecycle.Activate(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, false);
            g.m_activeSelf = src.m_activeSelf;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            Transform st = src.transform, gt = g.transform;
            map[st] = gt;
            gt.m_localPosition = st.m_localPosition;
            gt.m_localRotation = st.m_localRotation;
            gt.m_localScale = st.m_localScale;
            RectTransform sr = st as RectTransform, gr = gt as RectTransform;
            gr.m_sizeDelta = sr.m_sizeDelta;
            gr.m_pivot = sr.m_pivot;
            gr.m_anchorMin = sr.m_anchorMin;
            gr.m_anchorMax = sr.m_anchorMax;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = g;
                g.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.m_children)
            {
                if (child.m_destroyed) continue;
                GameObject cg = CopyTree(child.m_gameObject, map);
                cg.m_transform.m_parent = gt;
                gt.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
            if (f.DeclaringType.Assembly == s_engine) return true;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t)) return true;
            // Arrays of arrays and lists of lists pass these two checks, though Unity's serializer
            // does not store such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            // Any struct outside System namespaces counts as serializable here, with or without
            // [Serializable], while Unity needs that attribute on custom structs.
            if (t.IsValueType) return t.Namespace == null || !t.Namespace.StartsWith("System");
            return t.IsSerializable && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsValueType || value is string || value is Delegate) return value;
            UnityEngine.Events.UnityEventBase evt = value as UnityEngine.Events.UnityEventBase;
            if (evt != null) return evt.CloneWith(o => map.TryGetValue(o, out mapped) ? mapped : o);
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (t.Assembly == s_engine || !t.IsSerializable) return value;
            object clone = Activator.CreateInstance(t, true);
            CopyFields(value, clone, t, map);
            return clone;
        }

        /// <summary>Serialized fields that are null get the values Unity's serializer gives them.</summary>
        internal static void InitSerializedFields(object target) { Init(target, target.GetType(), 0); }

        static void Init(object target, Type type, int depth)
        {
            for (Type t = type; t != null && t.Assembly != s_engine && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (typeof(Object).IsAssignableFrom(ft)) continue;
                    else if (ft.IsClass && depth < 7)
                    {
                        v = Activator.CreateInstance(ft, true);
                        if (!typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(ft) && !(v is IList)) Init(v, ft, depth + 1);
                    }
                    if (v != null) f.SetValue(target, v);
                }
            }
        }
    }
}
