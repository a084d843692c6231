/*
 * Applies one sorting layer and order to this object's renderers, and by default its children's,
 * when the scene starts.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class SortRenderer : MonoBehaviour
{
    public string _sortingLayerName = "Default";
    public bool _includeChildren = true;
    public int _order = 0;

    private Renderer[] renderers;


    void Awake()
    {
        if ( _includeChildren ) {
            // Includes inactive children as well.
            renderers = this.GetComponentsInChildren<Renderer>(true);
        } else {
            renderers = this.GetComponents<Renderer>();
        }

        if (renderers == null)
        {
            Debug.LogError("Renderer should not be null");
        }
    }

    /// <summary>
    /// Sorting in Start runs after Awake has collected the renderers.
    /// </summary>
    void Start()
    {
        Sort();
    }

    void Sort()
    {
        foreach (var renderer in renderers)
        {
            renderer.sortingLayerName = _sortingLayerName;
            renderer.sortingOrder = _order;
        }
    }

}
