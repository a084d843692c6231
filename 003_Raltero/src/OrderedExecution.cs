/*
 * Initialises the listed scene views in list order when Init is called.
 */
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo;


public class OrderedExecution : MonoBehaviour
{

    public List<VBSceneView> _sceneViews = new List<VBSceneView>();

    public void Init()
    {
        foreach (var sceneView in _sceneViews)
        {
            sceneView.Init();
        }
    }

    /// <summary>
    /// The list is cleared and dropped on destroy, so Init must not run afterwards.
    /// </summary>
    void OnDestroy()
    {
        _sceneViews.Clear();
        _sceneViews = null;
    }
}
