/*
 * Instantiates the inspector prefab on the first Show, reactivates it on later calls, and destroys
 * it on request.
 */
using System;
using UnityEngine;

[Serializable]
public class RuntimeInspectorController
{
    [SerializeField]
    private GameObject runtimeInspectorPrefab;

    private GameObject runtimeInspector;

    public void Show()
    {
        if (runtimeInspector == null)
        {
            runtimeInspector = GameObject.Instantiate(runtimeInspectorPrefab);
        }
        runtimeInspector.SetActive(true);
    }

    public void Destroy()
    {
        // Once Unity has destroyed the object, the stale field compares equal to null, so Show
        // instantiates a fresh copy.
        if (runtimeInspector != null)
        {
            GameObject.Destroy(runtimeInspector);
        }
    }
}
