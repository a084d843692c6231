using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime;
using System.IO;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils
{
/// <summary>
/// a collection of helper functions that makes common Unity operations easier/safer
/// </summary>
public static class UnityUtils
{
    /// <summary>
    /// compares the strings (Object).name and name. Case insensitive.
    /// </summary>
    /// <param name="t">transform to compare</param>
    /// <param name="name">string to compare to</param>
    public static bool CompareNameCaseInsensitive(Transform t, string name)
    {
        return string.Compare(t.name, name, StringComparison.OrdinalIgnoreCase) == 0;
    }


    /// <summary>
    /// compares the strings (Object).name and name. Case sensitive.
    /// </summary>
    /// <param name="t">transform to compare</param>
    /// <param name="name">string to compare to</param>
    public static bool CompareName(Transform t, string name)
    {
        return string.Compare(t.name, name) == 0;
    }


    /// <summary>
    /// compares the strings gameObject.tag and tag. Case sensitive.
    /// </summary>
    /// <param name="t">transform to compare</param>
    /// <param name="tag">string to compare to</param>
    public static bool CompareTag(Transform t, string tag)
    {
        return string.Compare(t.gameObject.tag, tag) == 0;
    }


    /// <summary>
    /// compares the strings t.gameObject.tag and tag. Case insensitive.
    /// </summary>
    /// <param name="t">transform to compare</param>
    /// <param name="tag">string to compare to</param>
    public static bool CompareTagCaseInsensitive(Transform t, string tag)
    {
        return string.Compare(t.gameObject.tag, tag, StringComparison.OrdinalIgnoreCase ) == 0;
    }


    /// <summary>
    /// find a child transform with a certain string name using string.Compare with the
    /// StringComparison.OrdinalIgnoreCase comparision type. 
    /// returns null if nothing is found.
    /// </summary>
    /// <param name="parent">parent to search under</param>
    /// <param name="name">name to search for </param>
    public static Transform FindTransform(Transform parent, string name)
    {
        return FindTransform(parent, name, StringComparison.OrdinalIgnoreCase);
    }


    /// <summary>
    /// find a child transform with a certain string name using the passed in StringCompare type. returns null if nothing is found.
    /// </summary>
    /// <returns>The transform.</returns>
    /// <param name="parent">parent transform to search under</param>
    /// <param name="name">name to search for</param>
    /// <param name="comparison">indicates how to compare the strings</param>
    public static Transform FindTransform(Transform parent, string name, StringComparison comparison)
    {
        // Throws on a null parent or an invalid name instead of returning null.
        Validation.CheckNotNull(parent, "parent");
        Validation.CheckString(name, "name");

        if (string.Compare(parent.name, name, comparison) == 0)
            return parent;
        
        // GetComponentsInChildren includes the parent itself and skips inactive children,
        // returning the first match in hierarchy order.
        foreach (Transform t in parent.GetComponentsInChildren<Transform>())
        {
            if (string.Compare(t.name, name, comparison) == 0)
                return t;
        }
        
        return null;
    }
    
    
    /// <summary>
    /// find a child transform using a predicate. returns null if nothing is found.
    /// </summary>
    /// <param name="parent">parent to search under</param>
    /// <returns>The transform.</returns>
    public static Transform FindTransform(Transform parent, Predicate<Transform> compare)
    {
        Validation.CheckNotNull(parent, "parent");
        Validation.CheckNotNull(compare, "compare");
        
        if (compare(parent))
            return parent;
        
        foreach (Transform t in parent.GetComponentsInChildren<Transform>())
        {
            if (compare(t))
                return t;
        }
        
        return null;
    }

    /// <summary>
    /// Lets a search pass extra data to the comparison without allocating a closure.
    /// </summary>
    public delegate bool ComparePredicate<T, U>(T objType, U userData);

    /// <summary>
    /// find a child transform using a predicate. returns null if nothing is found.
    /// </summary>
    /// <param name="parent">parent to search under</param>
    /// <returns>The transform.</returns>
    public static Transform FindTransform<U>(Transform parent, U data, ComparePredicate<Transform, U> compare)
    {
        Validation.CheckNotNull(parent, "parent");
        Validation.CheckNotNull(compare, "compare");

        if (compare(parent, data))
            return parent;

        foreach (Transform t in parent.GetComponentsInChildren<Transform>())
        {
            if (compare(t, data))
                return t;
        }

        return null;
    }
    
    /// <summary>
    /// Non-generic overload so string data resolves without spelling out the type argument.
    /// </summary>
    public static Transform FindTransform(Transform parent, string data, ComparePredicate<Transform, string> compare)
    {
        return FindTransform<string>(parent, data, compare);
    }
    

    /// <summary>
    /// returns an enumerator of all components of type T found on GameObject or any of its children
    /// </summary>
    /// <returns>The components.</returns>
    /// <param name="go">Go.</param>
    public static IEnumerable<T> FindComponents<T>(GameObject go) where T : Component
    {
        // Passing true includes components on inactive objects, unlike the FindTransform searches.
        return go.GetComponentsInChildren<T>(true);
    }


    /// <summary>
    /// find a GameObject as a child of this GameObject. returns GameObject if found or null if nothing is found
    /// </summary>
    /// <param name="parent">GameObject to start search under</param>
    /// <param name="name">name of child to find</param>
    public static GameObject FindChild(GameObject parent, string name)
    {
        Transform t = FindTransform(parent.transform, name);
        
        return t != null ? t.gameObject : null;
    }


    /// <param name="parent">GameObject to start search under</param>
    /// <param name="path">Path of children to walk to final GameObject. Path separator is '/'.</param>
    public static GameObject FindChildByPath(GameObject parent, string path)
    {
        // Each path segment is searched anywhere below the previous match, not only among direct
        // children, e.g. "a/b" finds b at any depth under a.
        var names = path.Split('/');
        var current = parent.transform;
        foreach (var name in names)
        {
            current = FindTransform(current.transform, name);
            if (current == null)
                break;
        }
        return current != null ? current.gameObject : null;
    }
    
    /// <summary>
    /// try to find a component of the type specified under the parent passed in
    /// </summary>
    /// <param name="parent">GameObject to start the search under</param>
    /// <param name="name">name of the child to find</param>
    public static ComponentType FindComponent<ComponentType>(GameObject parent, string name) where ComponentType : Component
    {
        GameObject go = FindChild(parent, name);

        return go != null ? go.GetComponent<ComponentType>() : default(ComponentType);
    }
    

    /// <summary>
    /// finds a component by searching up from this gameObject to parents
    /// </summary>
    /// <param name="go">GameObject to start searching at</param>
    /// <typeparam name="ComponentType">The 1st type parameter.</typeparam>
    public static ComponentType FindParentComponent<ComponentType>(GameObject go) where ComponentType : Component
    {
        if (go == null)
            return default(ComponentType);

        // Held as ComponentType so Unity's null test treats a missing component as null; returns
        // the nearest match walking up from go.
        ComponentType component = go.GetComponent<ComponentType>();
        if (component == null)
        {
            for (var parent = go.transform.parent; parent != null && component == null; parent = parent.parent)
            {
                component = parent.gameObject.GetComponent<ComponentType>();
            }
        }
        return (ComponentType) component;
    }


    /// <summary>
    /// find a GameObject as a child of this GameObject. returns GameObject if found or null if nothing is found
    /// </summary>
    /// <param name="parent">GameObject to start search under</param>
    /// <param name="name">name of child to find</param>
    /// <param name="comparison">indicates how to compare the strings</param>
    public static GameObject FindChild(GameObject parent, string name, StringComparison comparison)
    {
        Transform t = FindTransform(parent.transform, name, comparison);

        // Uses Unity's implicit bool conversion, which also treats destroyed transforms as
        // missing.
        return t ? t.gameObject : null;
    }


    /// <summary>
    /// find a GameObject as a child of this GameObject. returns GameObject if found or null if nothing is found
    /// </summary>
    /// <param name="parent">GameObject to start search under</param>
    /// <param name="compare">func used to determine if transform is correct or not</param>
    public static GameObject FindChild(GameObject parent, Predicate<Transform> compare)
    {
        Transform t = FindTransform(parent.transform, compare);
        
        return t != null ? t.gameObject : null;
    }

    
    /// <summary>
    /// find a GameObject as a child of this GameObject. returns GameObject if found or null if nothing is found
    /// </summary>
    /// <param name="parent">GameObject to start search under</param>
    /// <param name="compare">func used to determine if transform is correct or not</param>
    public static GameObject FindChild(GameObject parent, string data, ComparePredicate<Transform, string> compare)
    {
        Transform t = FindTransform(parent.transform, data, compare);
        
        return t != null ? t.gameObject : null;
    }


    /// <summary>
    /// gets the specified component off the gameObject. if the component doesn't exist it will be created
    /// </summary>
    /// <returns>The or create component.</returns>
    /// <param name="go">Go.</param>
    public static T GetOrCreateComponent<T>(GameObject go) where T : Component
    {
        Validation.CheckNotNull(go, "go");

        T obj = go.GetComponent<T>();
        if (obj == null)
            obj = go.AddComponent<T>();

        return obj;
    }


    /// <summary>
    /// enables/disables children of the passed in game objects. recurses through the entire hierarchy.
    /// </summary>
    /// <param name="go">GameObject to affect children of</param>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public static void EnableChildren(GameObject go, bool enable)
    {
        Validation.CheckNotNull(go, "go");

        // Recurses depth first, so every descendant gets the state, not only direct children; go
        // itself is left unchanged.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject goChild = go.transform.GetChild(i).gameObject;
            goChild.SetActive(enable);
            EnableChildren(goChild, enable);
        }
    }
    

    /// <summary>
    /// instantiates a GameObject just like Object.Instantiate except it also sets the parent, position, rotation and scale of the created object
    /// </summary>
    /// <returns>The new GameObject</returns>
    /// <param name="parent">parent of the new instance. set to null for top level.</param>
    /// <param name="prefab">prefab to create  a new instance of</param>
    public static GameObject Instantiate(GameObject parent, GameObject prefab, InstantiateDelegate initDelegate)
    {
        GameObject go = GameObject.Instantiate(prefab);
        if (go != null)
        {
            if (parent != null)
            {
                Transform newTransform = go.transform;
                // Setting parent keeps the world transform, so local position, rotation and scale
                // are reset afterwards to sit exactly at the parent's origin.
                newTransform.parent = parent.transform;
                // Only the new root object takes the parent's layer; its children keep their own
                // layers.
                go.layer = parent.layer;
                newTransform.localPosition = Vector3.zero;
				newTransform.localRotation = Quaternion.identity;
				newTransform.localScale = Vector3.one;
                
            }

            // Called even when parent is null, so the delegate must accept a null parent.
            if (initDelegate != null)
                initDelegate(parent, go);
        }
        
        return go;
    }


    /// <summary>
    /// instantiates a GameObject just like Object.Instantiate except it also sets the parent, position, rotation and scale of the created object
    /// </summary>
    /// <returns>The new GameObject</returns>
    /// <param name="parent">parent of the new instance. set to null for top level.</param>
    /// <param name="prefabResource">resource path of the prefab to create a new instance of</param>
    public static GameObject Instantiate(GameObject parent, string prefabResource, InstantiateDelegate initDelegate)
    {
        // Returns null when nothing loads from Resources at this path or the asset is not a
        // GameObject.
        GameObject prefab = Resources.Load(prefabResource) as GameObject;
        if (prefab != null)
            return Instantiate(parent, prefab, initDelegate);

        return null;
    }

    
    /// <summary>
    /// loads a file into memory via FileStream
    /// </summary>
    /// <returns>byte array of file data</returns>
    /// <param name="filePath">File path.</param>
    public static byte[] ReadFile(string filePath)
    {
        FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        // The buffer is sized once from the file length, so the file must be under 2 GB.
        byte[] buffer = new byte[file.Length];
        int totalBytesRead = 0;

        try
        {
            int bytesRead = 0;
            do
            {
                // Reads at most 32768 bytes per call, stopping early if the stream ends, so a
                // shorter file leaves trailing zero bytes.
                bytesRead = file.Read(buffer, totalBytesRead, Math.Min(short.MaxValue + 1, buffer.Length - totalBytesRead));
                totalBytesRead += bytesRead;
            } while (bytesRead != 0 && totalBytesRead != buffer.Length);
        }
        finally
        {
            file.Close();
        }

        return buffer;
    }

    
    /// <summary>
    /// copies a Vector3 with the x value specified
    /// </summary>
    /// <returns>The v3x.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="cloneMe">vector to clone</param>
    public static Vector3 CopyVector3x(float x, Vector3 cloneMe)
    {
        return new Vector3(x, cloneMe.y, cloneMe.z);
    }


    /// <summary>
    /// creates a uniform Vector3 with x, y and z being the same value
    /// </summary>
    /// <returns>The v3.</returns>
    /// <param name="value">The value.</param>
    public static Vector3 CreateUniformVector3(float value)
    {
        return new Vector3(value, value, value);
    }


    /// <summary>
    /// creates a Vector3 with the x param set to the passed in value and y and z set to 0
    /// </summary>
    /// <returns>The v3x.</returns>
    /// <param name="x">The x coordinate.</param>
    public static Vector3 CreateVector3x(float x)
    {
        return new Vector3(x, 0, 0);
    }

    /// <summary>
    /// Returns the corresponding Layer name of the SortingLayer passed in
    /// </summary>
    /// <returns>Layer name corresponding to the sortingLayer.</returns>
    /// <param name="sortingLayer">sortingLayer id.</param>
    public static string ConvertSortingLayerToLayerName(int sortingLayer)
    {
        // Index is sortingLayer plus 3, so valid input runs from -3 to 2, e.g. -3 gives
        // "Background" and 0 gives "Default"; anything else throws.
        string[] spriteLayers = {"Background", "Slot Background", "Reels", "Default", "UI", "Top"};

        return spriteLayers[sortingLayer + 3];
    }

    /// <summary>
    /// Recursively applies specified layer number to all children GameObject.
    /// </summary>
    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;

        // Enumerating a Transform visits direct children, and the recursion covers deeper levels.
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetLayerRecursively(layer);
        }
    }
}
}
