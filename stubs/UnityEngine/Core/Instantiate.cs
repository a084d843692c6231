// Stand-in for UnityEngine (Unity engine): Object.Instantiate's copy of a GameObject hierarchy and its components
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Clones objects as Instantiate does: a GameObject is copied with its children and components.
    /// A component copy is a new instance (so its field initializers ran) whose fields are then
    /// copied from the original: serialized fields (public / [SerializeField], and every field of the
    /// engine's own types) get their own copies of arrays, lists and [Serializable] class values;
    /// other fields are copied when they hold a value, a string or an engine object, and keep the
    /// new instance's value otherwise (a script's private list or dictionary is not shared). References
    /// to objects inside the copied hierarchy are pointed at the copies.
    /// </summary>
    static class Instantiating
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go: return CloneHierarchy(go, parent, worldPositionStays, position, rotation, go);
                case Component c: return CloneHierarchy(c.gameObject, parent, worldPositionStays, position, rotation, c);
                case ScriptableObject so:
                {
                    var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                    CopyFields(so, copy, new Dictionary<Object, Object>());
                    copy.name = so.name + "(Clone)";
                    EngineLoop.RegisterScriptableObject(copy);
                    return copy;
                }
                default:
                {
                    var copy = original.CloneRaw();
                    copy.name = original.name + "(Clone)";
                    return copy;
                }
            }
        }

        static Object CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation, Object wanted)
        {
            var map = new Dictionary<Object, Object>();
            var root = CopyObjects(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);

            // Place it: as a root of the active scene, or under the parent; then activate.
            var rt = root.transform;
            if (!ReferenceEquals(parent, null))
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (worldPositionStays && position == null)
                {
                    rt.position = source.transform.position;
                    rt.rotation = source.transform.rotation;
                }
            }
            if (position != null) rt.position = position.Value;
            if (rotation != null) rt.rotation = rotation.Value;
            foreach (var pair in map) if (pair.Value is GameObject g) g.m_IsAsset = false;
            root.m_Scene = parent != null ? parent.gameObject.scene : SceneManagement.SceneManager.GetActiveScene();
            if (root.activeInHierarchy) EngineLoop.OnActiveChanged(root, true);
            return map[wanted];
        }

        /// <summary>Creates the copies (inactive for now: marked as assets) and fills the source->copy map.</summary>
        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            if (source.transform is RectTransform) copy.AddComponent(typeof(RectTransform));
            copy.transform.CopyFrom(source.transform);
            map[source.transform] = copy.transform;
            foreach (var c in source.m_Components)
            {
                if (c is Transform || Object.IsNull(c)) continue;
                var cc = copy.CreateComponent(c.GetType());
                copy.m_Components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.m_Children)
            {
                var cg = CopyObjects(child.gameObject, map);
                cg.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(cg.transform);
            }
            return copy;
        }

        static bool IsEngineField(FieldInfo f)
            => f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour);

        static bool IsSerialized(FieldInfo f)
            => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("TMPro"));

        /// <summary>Copies the fields of <paramref name="source"/> into the fresh instance <paramref name="target"/>.</summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target).m_Enabled = b.m_Enabled;
            if (source is Object o) ((Object)target).m_Name = o.m_Name;
            for (var t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (IsEngineField(f) || f.IsLiteral) continue;
                    var value = f.GetValue(source);
                    bool serialized = IsEngineType(t) || IsSerialized(f);
                    if (!serialized && value != null && !(value is Object) && !(value is string) && !value.GetType().IsValueType) continue;
                    f.SetValue(target, CopyValue(value, f.FieldType, serialized, map, 0));
                }
        }

        static void RemapFields(object target, Dictionary<Object, Object> map, int depth)
        {
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsLiteral) continue;
                    var value = f.GetValue(target);
                    var copy = CopyValue(value, f.FieldType, IsSerialized(f), map, depth);
                    if (!ReferenceEquals(copy, value)) f.SetValue(target, copy);
                }
        }

        static object CopyValue(object value, Type fieldType, bool serialized, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null value comes back as null here for every field, including a serialized
                // field of a [Serializable] class type. Unity's serializer does not keep null in
                // such a field, so Unity's copy gets a new default instance there instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case UnityEventBase e:
                {
                    if (!serialized) return e;
                    var copy = (UnityEventBase)Activator.CreateInstance(e.GetType());
                    foreach (var p in e.m_PersistentCalls)
                        copy.m_PersistentCalls.Add(new UnityEventBase.PersistentCall { target = (Object)CopyValue(p.target, typeof(Object), true, map, depth), methodName = p.methodName, callState = p.callState, mode = p.mode, intArgument = p.intArgument });
                    return copy;
                }
            }
            if (!serialized || depth > 7) return value;
            var type = value.GetType();
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(CopyValue(copy.GetValue(i), type.GetElementType(), true, map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) copy.Add(CopyValue(item, type.GetGenericArguments()[0], true, map, depth + 1));
                return copy;
            }
            if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = s_MemberwiseClone.Invoke(value, null);
                RemapFields(copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
