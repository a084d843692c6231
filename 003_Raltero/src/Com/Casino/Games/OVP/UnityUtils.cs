using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Casino.Games.OVP
{
    /// <summary>
    /// A collection of utility functions when dealing with assets and prefabs.
    /// </summary>
    public static class UnityUtils
    {
        /// <summary>
        /// Helper wrapper around comparing object names with a user data using System.string.Compare()
        /// </summary>
        public delegate bool ComparePredicate<T, U>(T objType, U userData);

        /// <summary>
        /// Helper to compare human name of objects and transforms
        /// </summary>
        public static bool CompareNameCaseInsensitive(Transform t, string name)
        {
            // Ordinal compare ignores culture, so results do not change with the device locale.
            return string.Compare(t.name, name, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Helper to compare human name of objects and transforms
        /// </summary>
        public static bool CompareName(Transform t, string name)
        {
            // This overload is culture sensitive and case sensitive, unlike the ordinal compares
            // above.
            return string.Compare(t.name, name) == 0;
        }

        /// <summary>
        /// Helper to compare human tag of objects and transforms
        /// </summary>
        public static bool CompareTag(Transform t, string tag)
        {
            // Reads the tag string and compares it culture sensitively. It does not use Unity's
            // own tag compare.
            return string.Compare(t.gameObject.tag, tag) == 0;
        }

        /// <summary>
        /// Helper to compare human tag of objects and transforms
        /// </summary>
        public static bool CompareTagCaseInsensitive(Transform t, string tag)
        {
            return string.Compare(t.gameObject.tag, tag, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Find a transform recursively from a parent
        /// 
        /// @param parent The root transform
        /// @param name Name of the transform to find
        /// @return Transform found, else null if no transform was found that matches this name
        /// </summary>
        public static Transform FindTransform(Transform parent, string name)
        {
            // Defaults to ordinal, case insensitive matching.
            return FindTransform(parent, name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Find a transform recursively from a parent
        /// 
        /// @param parent The root transform
        /// @param name Name of the transform to find
        /// @param comparison String comparison functor
        /// @return Transform found, null if no transform was found that matches this name
        /// </summary>
        public static Transform FindTransform(Transform parent, string name, StringComparison comparison)
        {
            Validation.CheckNotNull(parent, "parent");
            Validation.CheckString(name, "name");
            if (string.Compare(parent.name, name, comparison) == 0)
            {
                return parent;
            }
            // GetComponentsInChildren includes the parent's own transform and skips inactive
            // children. The parent check above is therefore repeated once, and matches under
            // inactive objects are never found.
            foreach (Transform t in parent.GetComponentsInChildren<Transform>())
            {
                // The first match in hierarchy order is returned, so duplicate names resolve to
                // the one nearest the top of the scene order.
                if (string.Compare(t.name, name, comparison) == 0)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Find a transform recursively from a parent
        /// 
        /// @param parent The root transform
        /// @param compare Compare predicate return true if matching transform found
        /// @return Transform found, else null if no transform was found that matches this name
        /// </summary>
        public static Transform FindTransform(Transform parent, Predicate<Transform> compare)
        {
            Validation.CheckNotNull(parent, "parent");
            Validation.CheckNotNull(compare, "compare");
            // The predicate is tried on the parent first, then again on every descendant, the
            // parent included.
            if (compare(parent))
            {
                return parent;
            }
            foreach (Transform t in parent.GetComponentsInChildren<Transform>())
            {
                if (compare(t))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Find a transform recursively from a parent
        /// 
        /// @param parent The root transform
        /// @param data Comparitors user data
        /// @param compare Compare predicate return true if weh have a matching transform against userData
        /// @return Transform found, else null if no transform was found that matches this name
        /// </summary>
        public static Transform FindTransform<U>(Transform parent, U data, ComparePredicate<Transform, U> compare)
        {
            Validation.CheckNotNull(parent, "parent");
            Validation.CheckNotNull(compare, "compare");
            if (compare(parent, data))
            {
                return parent;
            }
            foreach (Transform t in parent.GetComponentsInChildren<Transform>())
            {
                if (compare(t, data))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Find a transform recursively from a parent
        /// 
        /// @param parent The root transform
        /// @param data Comparitor data argument, A strnig parameter
        /// @param compare Compare predicate return true if matching transform found
        /// @return Transform found, else null if no transform was found that matches this name
        /// </summary>
        public static Transform FindTransform(Transform parent, string data, ComparePredicate<Transform, string> compare)
        {
            // Forwards to the generic overload so string data binds without naming the type.
            return FindTransform<string>(parent, data, compare);
        }

        /// <summary>
        /// Return an enumerable list of all components of type T, searched recursively
        /// from a root object.
        /// 
        /// @param go The parent root.
        /// @return An enumerable list of components.
        /// </summary>
        public static IEnumerable<T> FindComponents<T>(GameObject go) where T : UnityEngine.Component
        {
            // Passing true includes components on inactive objects, unlike the FindTransform
            // searches.
            return go.GetComponentsInChildren<T>(true);
        }

        /// <summary>
        /// Find a child recursively from a parent
        /// 
        /// @param parent The parent game object
        /// @param name Name of the child
        /// @return The child if found, null otherwise
        /// </summary>
        public static GameObject FindChild(
                GameObject parent,
                string name)
        {
            // Matching is case insensitive via the ordinal-ignore-case overload.
            Transform transform = FindTransform(parent.transform, name);
            return transform != null ? transform.gameObject : null;
        }

        /// <summary>
        /// Find a child recursively from a parent via a full path e.g. root/otey/defiant
        /// 
        /// @param parent The parent game object
        /// @param path Full formed path string to the object from root
        /// @return The child if found, null otherwise
        /// </summary>
        public static GameObject FindChildByPath(GameObject parent, string path)
        {
            // Each segment is searched recursively from the previous match, not just among direct
            // children. For "a/b", "b" may be any descendant of the first "a" found, and the
            // parent itself matches a segment with its own name.
            string[] paths = path.Split('/');
            Transform t = parent.transform;
            foreach (string p in paths)
            {
                // An empty segment, as from "a//b" or a trailing slash, reaches FindTransform's
                // name check.
                t = FindTransform(t.transform, p);
                if (t == null)
                    break;
            }
            return t != null ? t.gameObject : null;
        }

        /// <summary>
        /// Find a component by type ComponentType on the first object, the [parent] itself or one of its
        /// children searched recursively, whose name matches [name] (case insensitive).
        /// </summary>
        /// <returns>Returns null if no object with that name is found or it has no component of type ComponentType</returns>
        public static ComponentType FindComponent<ComponentType>(GameObject parent, string name) where ComponentType : Component
        {
            GameObject child = FindChild(parent, name);
            if (child != null)
            {
                return child.GetComponent<ComponentType>();
            }
            // default for a Component type is null.
            return default(ComponentType);
        }

        /// <summary>
        /// Find a components by type ComponentType upwards from an instance source of [go]. Will search 
        /// parents up to their roots until comoponent of type CompoentType is found.
        /// </summary>
        /// <returns>Returns null if no parent component of type ComponentType is found via hierarchy search</returns>
        public static ComponentType FindParentComponent<ComponentType>(GameObject go) where ComponentType : Component
        {
            if (go == null)
                return default(ComponentType);

            // see if it is directly below
            ComponentType obj = go.GetComponent<ComponentType>();

            if (obj == null)
            {
                // Walks up one parent at a time and stops at the first ancestor holding the
                // component or at the root.
                for (Transform parent = go.transform.parent; parent != null && obj == null; parent = parent.parent)
                {
                    obj = parent.gameObject.GetComponent<ComponentType>();
                }
            }

            // Casts null to a null ComponentType when nothing was found.
            return (ComponentType)obj;
        }

        /// <summary>
        /// Find a child recursively from a parent
        /// 
        /// @param parent The parent game object
        /// @param name Name of the child
        /// @param comparison String comparison functor
        /// @return The child if found, null otherwise
        /// </summary>
        public static GameObject FindChild(GameObject parent, string name, StringComparison comparison)
        {
            Transform transform = FindTransform(parent.transform, name, comparison);
            return transform != null ? transform.gameObject : null;
        }

        /// <summary>
        /// Find a child recursively from a parent
        /// 
        /// @param parent The parent game object
        /// @param compare Compare predicate, return true if we found matching transform
        /// @return The child if found, null otherwise
        /// </summary>
        public static GameObject FindChild(GameObject parent, Predicate<Transform> compare)
        {
            Transform transform = FindTransform(parent.transform, compare);
            return transform != null ? transform.gameObject : null;
        }

        /// <summary>
        /// Find a child recursively from a parent
        /// 
        /// @param parent The parent game object
        /// @param data User data to make  comparisons
        /// @param compare Compare predicate, return true if we found matching transform
        /// @return The child if found, null otherwise
        /// </summary>
        public static GameObject FindChild(GameObject parent, string data, ComparePredicate<Transform, string> compare)
        {
            Transform transform = FindTransform(parent.transform, data, compare);
            return transform != null ? transform.gameObject : null;
        }

        /// <summary>
        /// Gets or create a component on a game object.
        /// 
        /// If the component doesn't exist on the instance source [go], then the component will
        /// attempt to be created. It will force an exception if the component cannot be added to the instance
        /// source.
        /// 
        /// @param go The game object instance to try and get or create a component on.
        /// @return The created or found component reference
        /// </summary>
        public static T GetOrCreateComponent<T>(GameObject go) where T : UnityEngine.Component
        {
            Validation.CheckNotNull(go, "go");
            T comp = go.GetComponent<T>();
            // Unity's == treats a destroyed component as null, so a destroyed one is replaced too.
            if (comp == null)
            {
                // AddComponent returns null for types that cannot be added. The result is then
                // null rather than an exception.
                comp = go.AddComponent<T>() as T;
            }
            return comp;
        }

        /// <summary>
        /// Brute force iterative enable or disable all children of a source instance rootr. This will force
        /// enable or disable all children recursively.
        /// 
        /// @param go The game object to change 
        /// @param enable True to enable, false to disable
        /// </summary>
        public static void EnableChildren(GameObject go, bool enable)
        {
            Validation.CheckNotNull(go, "go");
            // Recursion depth equals hierarchy depth. Children are activated even when go itself
            // stays inactive, so they only show once go is active.
            for (int i = 0; i < go.transform.childCount; ++i)
            {
                GameObject child = go.transform.GetChild(i).gameObject;

                // Activating before recursing means the child's own activation callbacks run
                // before its descendants change state.
                child.SetActive(enable);

                EnableChildren(child, enable);
            }
        }

        /// <summary>
        /// Instantiate the game object reference that is located in the same scene. Destination parent      
        /// instance will be set appropriately.
        /// 
        /// @param parent The parent object that all created instances will be assigned to
        /// @param prefab The prefab to instantiate to, prefab is not part of the scene graph
        /// @param initDelegate If supplued, the delegate that is executed upon instantiate event
        /// </summary>
        public static GameObject Instantiate(GameObject parent, GameObject prefab, InstantiateDelegate initDelegate)
        {
            // Instantiate throws on a null prefab, so the null check below only guards the
            // returned instance.
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(prefab);
            if (go != null)
            {
                // Only change references if a parent transform was supplied
                if (parent != null)
                {
                    Transform goTransform = go.transform;
                    // The parent is set before the local values are reset, so position, rotation
                    // and scale end up relative to the new parent and not to the world.
                    goTransform.parent = parent.transform;
                    // Only the root takes the parent's layer. Children keep the prefab's layers;
                    // SetLayerRecursively covers the whole tree.
                    go.layer = parent.layer;
                    goTransform.localPosition = Vector3.zero;
                    goTransform.localRotation = Quaternion.identity;
                    goTransform.localScale = Vector3.one;
                }
                // The delegate runs even when parent is null, and receives that null.
                if (initDelegate != null)
                    initDelegate(parent, go);
            }
            return go;
        }

        /// <summary>
        /// Instantiate a prefab directly via a resource path.
        /// 
        /// @exception Use this function sparingly
        /// @param parent The parent object that all created instances will be assigned to
        /// @param prefabResource The resource path to the prefab to instantiate to, prefab is not part of the scene graph
        /// @param initDelegate If supplued, the delegate that is executed upon instantiate event
        /// </summary>
        public static GameObject Instantiate(GameObject parent, string prefabResource, InstantiateDelegate initDelegate)
        {
            // Returns null both for a missing resource and for an asset that is not a GameObject.
            GameObject go = Resources.Load(prefabResource) as GameObject;
            return go != null ?
                Instantiate(parent, go, initDelegate) :
                null;
        }

        /// <summary>
        /// Loads a generic game asset file from disk
        /// 
        /// @exception The file must exist
        /// @param filePath The full formed path to the file
        /// @return Returns the generic byte array of the file loaded
        /// </summary>
        public static byte[] ReadFile(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The buffer is sized from fs.Length, so files past int range cannot be loaded
                // this way.
                byte[] filebytes = new byte[fs.Length];
                int bytesRead = 0;
                int totalBytesRead = 0;
                do
                {
                    // Reads in chunks of at most 32768 bytes. Read may return fewer bytes than
                    // asked, so the offset advances by what was actually read.
                    bytesRead = fs.Read(
                            filebytes,
                            totalBytesRead,
                            Math.Min(32768, filebytes.Length - totalBytesRead));
                    totalBytesRead += bytesRead;

                } while (bytesRead != 0 && totalBytesRead != filebytes.Length);

                return filebytes;
            }
        }

        /// <summary>
        /// Create a new three dimensional vector with 3 values = value.
        /// </summary>
        public static Vector3 CreateUniformVector3(float value)
        {
            return new Vector3(value, value, value);
        }

        /// <summary>
        /// Create a one dimensional vector with X value set and 0, 0 for value.
        /// </summary>
        public static Vector3 CreateVector3x(float x)
        {
            return new Vector3(x, 0, 0);
        }

        /// <summary>
        /// Create a one dimensional vector 3 with X value set, and cloneMe setting Y and Z.
        /// </summary>
        public static Vector3 CopyVector3x(float x, Vector3 cloneMe)
        {
            // Keeps y and z from cloneMe and replaces only x, e.g. x=5 with (1,2,3) gives (5,2,3).
            return new Vector3(x, cloneMe.y, cloneMe.z);
        }

        /// <summary>
        /// Convert a unity sorting layer id to the layer name.
        /// 
        /// @param the sorting layer to convert.
        /// @return The sorting layer names
        /// </summary>
        public static string ConvertSortingLayerToLayerName(int sortingLayer)
        {
            string[] SortingLayerNames = new string[] {
            "Background",
            "Slot Background",
            "Reels",
            "Default",
            "UI",
            "Top",
        };
            // Ids run from -3 to 2: -3 maps to "Background", 0 to "Default" and 2 to "Top". Any id
            // outside that range throws IndexOutOfRangeException.
            return SortingLayerNames[sortingLayer + 3];
        }

        /// <summary>
        /// Sets the game object recursively to a layer.
        /// This is useful when you want to enable some physics with an object and you need
        /// to filter out the objects colliding.
        /// 
        /// @param gameObject The game object recursively to set the layer of.
        /// @param layer The layer to set the game object including children, see: <see cref="UnityEngine.LayerMask"/>.
        /// </summary>
        public static void SetLayerRecursively(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;

            // Enumerating a Transform yields its direct children only. Recursion covers deeper
            // levels.
            foreach (Transform child in gameObject.transform)
                child.gameObject.SetLayerRecursively(layer);
        }
    }
}
