using System;
using System.Reflection;
using UnityEngine;

namespace Raltero.Tests.Classic
{
    /// <summary>
    /// The card machines' clip events, as the scenes' clips send them when they end: a card flip shows the
    /// face then completes, a shrink completes. One clip ends per frame.
    /// </summary>
    public class CardClips : MonoBehaviour
    {
        void Update()
        {
            foreach (var clips in FindObjectsOfType<Animation>())
            {
                if (clips.IsPlaying("CardFlipIn")) { clips.Stop(); clips.SendMessage("FlipCardUp"); clips.SendMessage("FlipComplete"); return; }
                if (clips.IsPlaying("CardShrink")) { clips.Stop(); clips.SendMessage("ShrinkComplete"); return; }
            }
        }
    }

    /// <summary>Builds scene objects as a classic game's scene holds them: under an inactive root until wired.</summary>
    public static class ClassicScene
    {
        /// <summary>A child GameObject carrying T (inactive root: Awake waits for activation, as a loading scene).</summary>
        public static T Make<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>Sets a [SerializeField] field, as the scene's serialized reference would.</summary>
        public static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null) { info.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Get(object target, string field) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

        /// <summary>
        /// The scene's own sub-objects for serialized references the test leaves unset: a child GameObject, or a
        /// child carrying the component (its own references filled the same way); arrays left unset are empty.
        /// </summary>
        public static void Fill(Component target, int depth = 0)
        {
            for (var type = target.GetType(); type != null && type.Namespace != "UnityEngine"; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.GetValue(target) != null) continue;
                    var fieldType = field.FieldType;
                    if (fieldType == typeof(GameObject))
                    {
                        var child = new GameObject(field.Name);
                        child.transform.parent = target.transform;
                        field.SetValue(target, child);
                    }
                    else if (fieldType.IsArray) field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
                    else if (fieldType == typeof(string)) field.SetValue(target, "");
                    else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && depth < 3)
                    {
                        var child = new GameObject(field.Name);
                        child.transform.parent = target.transform;
                        var component = child.AddComponent(fieldType);
                        field.SetValue(target, component);
                        Fill(component, depth + 1);
                    }
                }
        }
    }
}
