// Stand-in for UnityEngine (Unity engine): a bundle's prefab, built from its small JSON data file (components, field values, children); art stays blank
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Builds a prefab (an asset GameObject, inactive outside any scene) from
    /// <c>{ "components": ["Full.Type.Name"], "fields": { "Full.Type.Name": { "field": value } }, "children": [ { "name": ..., ... } ] }</c>.
    /// A field value naming a Unity object is the path of an object in the prefab ("" = the root, "Texts/a" = child "a" of
    /// child "Texts"), or "@name" for another asset of the same bundle (e.g. "@card" = card.prefab; the field's type picks the
    /// GameObject or its component; "path#Full.Type.Name" picks that component, e.g. for a Component field). An array or list field of Unity objects takes a JSON array of these, e.g.
    /// <c>"slotsText": ["Texts/a", "Texts/b"]</c>, <c>"cardPrefabs": ["@card", "@card_gold"]</c>. A UnityEvent's value is
    /// its persistent calls, <c>[ { "target": path, "component": "Full.Type.Name", "method": "Name" } ]</c> (a call with an int argument: <c>"int": 1</c>). Serialized fields
    /// still null afterwards get what Unity's serializer gives: "" for strings, empty arrays and lists, new
    /// [Serializable] values, and a blank placeholder for Unity objects (a child GameObject named after the
    /// field carrying that component, or a blank asset). A ScriptableObject field's value (or list item) is the asset itself,
    /// <c>{ "type": "Full.Type.Name", "fields": { ... } }</c> (or, of the field's own type, just its fields); a [Serializable] value's object sets its serialized fields
    /// (references inside it as above, e.g. a symbol's <c>"prefab": "@tile"</c>; unset ones stay null), its other fields Unity's defaults; then an ISerializationCallbackReceiver gets OnAfterDeserialize, and only after it are fields of object type set
    /// (which Unity does not serialize, e.g. a task's <c>"Parameters": ["basegame"]</c>; its serialized form <c>"SerializedParameters"</c> is read by the callback). An Animator's states: see Animator.
    /// </summary>
    static class Prefab
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <param name="bundleAsset">Loads another asset of the same bundle by name and type (for "@name" values).</param>
        internal static GameObject Build(string file, Func<string, Type, Object> bundleAsset)
        {
            var data = new Dictionary<GameObject, JObject>();
            var root = Create(JObject.Parse(File.ReadAllText(file)), Path.GetFileNameWithoutExtension(file), null, data);
            foreach (var pair in data) SetFields(pair.Key, pair.Value, root, bundleAsset);
            foreach (var c in root.GetComponentsInChildren<Component>(true).ToList()) FillDefaults(c, 0);
            return root;
        }

        /// <summary>A bundle's data asset (*.asset): a ScriptableObject of the requested type, its fields as a ScriptableObject field's value above.</summary>
        internal static Object Asset(string file, Type type, Func<string, Type, Object> bundleAsset)
        {
            var asset = (Object)Convert(JObject.Parse(File.ReadAllText(file)), type, null, bundleAsset);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        static GameObject Create(JObject data, string name, Transform parent, Dictionary<GameObject, JObject> all)
        {
            var go = new GameObject((string)data["name"] ?? name, true);
            if (data["active"] != null) go.m_ActiveSelf = (bool)data["active"];
            all[go] = data;
            foreach (var typeName in data["components"]?.Values<string>() ?? Enumerable.Empty<string>())
                go.AddComponent(FindType(typeName) ?? throw new TypeLoadException($"Prefab {name}: no component type {typeName}"));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var child in data["children"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>()) Create(child, "GameObject", go.transform, all);
            return go;
        }

        static void SetFields(GameObject go, JObject data, GameObject root, Func<string, Type, Object> bundleAsset)
        {
            foreach (var byType in (data["fields"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                var component = go.GetComponent(FindType(byType.Name));
                foreach (var value in ((JObject)byType.Value).Properties())
                {
                    var field = SerializedFields(component.GetType()).First(f => f.Name == value.Name);
                    field.SetValue(component, Convert(value.Value, field.FieldType, root, bundleAsset));
                }
            }
        }

        static object Convert(JToken value, Type type, GameObject root, Func<string, Type, Object> bundleAsset)
        {
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type) && value is JArray calls)
            {
                // Persistent calls: [ { "target": path, "component": "Full.Type.Name", "method": "Name" } ] (no component: the GameObject).
                var unityEvent = (Events.UnityEventBase)Activator.CreateInstance(type);
                foreach (var call in calls.OfType<JObject>())
                {
                    var target = (Object)Convert(call["target"] ?? "", call["component"] == null ? typeof(GameObject) : FindType((string)call["component"]), root, bundleAsset);
                    unityEvent.AddPersistentCall(target, (string)call["method"], (int?)call["int"]);
                }
                return unityEvent;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && value is JObject asset)
            {
                // A ScriptableObject asset the prefab refers to (e.g. a configuration installer): { "type": "Full.Type.Name", "fields": { ... } }.
                var instance = ScriptableObject.CreateInstance(asset["type"] == null ? type : FindType((string)asset["type"]));
                foreach (var v in (asset["type"] == null ? asset : asset["fields"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                {
                    var field = SerializedFields(instance.GetType()).First(f => f.Name == v.Name);
                    field.SetValue(instance, Convert(v.Value, field.FieldType, root, bundleAsset));
                }
                FillDefaults(instance, 1);
                return instance;
            }
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null && (typeof(Object).IsAssignableFrom(element) || IsSerializableValue(element)) && value is JArray items)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var item in items) list.Add(Convert(item, element, root, bundleAsset));
                if (!type.IsArray) return list;
                var array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (value is JObject fields && IsSerializableValue(type))
            {
                // A [Serializable] value field by field, so references to objects and assets inside it resolve too.
                var instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                void Set(bool ofObjects) // fields of object type (e.g. List<object>), which Unity does not serialize, are set after the callback
                {
                    foreach (var v in fields.Properties())
                    {
                        var field = SerializedFields(type).FirstOrDefault(f => f.Name == v.Name);
                        if (field != null && OfObjects(field.FieldType) == ofObjects) field.SetValue(instance, Convert(v.Value, field.FieldType, root, bundleAsset));
                    }
                }
                Set(false);
                foreach (var field in SerializedFields(type)) // unset references inside a value stay null
                    if (field.GetValue(instance) == null && !typeof(Object).IsAssignableFrom(field.FieldType)) field.SetValue(instance, Default(field.FieldType, field.Name, null, 1));
                (instance as ISerializationCallbackReceiver)?.OnAfterDeserialize(); // as Unity's serializer does once the value is read
                Set(true);
                return instance;
            }
            if ((value is JObject || value is JArray) && !typeof(Object).IsAssignableFrom(type) && (element == null || !typeof(Object).IsAssignableFrom(element)))
                return JsonUtility.FromJson(value.ToString(), type); // a [Serializable] value: its serialized fields, private ones too
            if (typeof(Object).IsAssignableFrom(type) && value.Type == JTokenType.String)
            {
                var path = (string)value;
                int hash = path.IndexOf('#'); // "Refs#Full.Type.Name": that component of Refs
                if (hash >= 0) (type, path) = (FindType(path.Substring(hash + 1)), path.Substring(0, hash));
                if (path.StartsWith("@")) return bundleAsset(path.Substring(1), type);
                var target = (path.Length == 0 ? root.transform : root.transform.Find(path))
                    ?? throw new ArgumentException($"Prefab {root.name}: no child at path {path}");
                return type == typeof(GameObject) ? target.gameObject : target.GetComponent(type);
            }
            return value.ToObject(type);
        }

        internal static Type FindType(string fullName)
            => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized)
                        yield return f;
        }

        static bool IsSerializableValue(Type t) => (t.IsClass || t.IsValueType && !t.IsEnum && t.Namespace != "System") && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !IsEngineType(t)
            && !typeof(Object).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);

        static bool OfObjects(Type t) => t == typeof(object) || t == typeof(object[]) || t.IsGenericType && t.GetGenericArguments().Contains(typeof(object));

        static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("TMPro"));

        /// <summary>Unity's defaults for the serialized fields still null (the engine's own types keep theirs).</summary>
        static void FillDefaults(object target, int depth)
        {
            if (depth > 3 || IsEngineType(target.GetType())) return;
            foreach (var field in SerializedFields(target.GetType()))
            {
                var value = field.GetValue(target);
                if (value != null)
                {
                    // A [Serializable] struct's own fields get their defaults too (e.g. its lists), as Unity's serializer gives them.
                    if (field.FieldType.IsValueType && !field.FieldType.IsPrimitive && !field.FieldType.IsEnum && field.FieldType.IsDefined(typeof(SerializableAttribute), false))
                    {
                        FillDefaults(value, depth + 1);
                        field.SetValue(target, value);
                    }
                    continue;
                }
                value = Default(field.FieldType, field.Name, target as Component, depth);
                if (value != null) field.SetValue(target, value);
            }
        }

        static object Default(Type type, string name, Component owner, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var concrete = Concrete(type);
                if (owner == null || concrete == null) return null;
                var child = new GameObject(name, true);
                child.transform.SetParent(owner.transform, false);
                if (concrete == typeof(GameObject)) return child;
                var component = concrete == typeof(Transform) ? child.transform : child.GetComponent(concrete) ?? child.AddComponent(concrete);
                FillDefaults(component, depth + 1);
                return component;
            }
            if (typeof(Object).IsAssignableFrom(type))
                return type.IsAbstract ? null : AssetBundle.Placeholder(type, name);
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(type)
                && !typeof(Delegate).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // As Unity's serializer: the parameterless constructor when there is one, else no constructor at all.
                var value = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                FillDefaults(value, depth + 1);
                return value;
            }
            return null;
        }

        /// <summary>The type itself, or for an abstract component type its first concrete subtype (by name).</summary>
        static Type Concrete(Type type)
            => !type.IsAbstract ? type
                : type.Assembly.GetTypes().Where(t => !t.IsAbstract && type.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null).OrderBy(t => t.FullName).FirstOrDefault();
    }
}
