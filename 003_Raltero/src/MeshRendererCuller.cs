/*
 * Hides the listed mesh and sprite renderers each frame when this transform's forward is turned
 * away from the viewing normal. A dot product below the minimum disables them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshRendererCuller : MonoBehaviour
{

    [SerializeField]
    private List<MeshRenderer> _meshRenderers = new List<MeshRenderer>();

    [SerializeField] private List<SpriteRenderer> _spriteRenderers = new List<SpriteRenderer>();
    
    [SerializeField, Tooltip("the normal that faces the camera in global coordinate space")]
    private Vector3 _viewingNormal = Vector3.back;

    [SerializeField, Range(0f, 1f), Tooltip("dot product of viewing normal and a mesh renderer's forward (blue arrow)")]
    private float _minimumDotProduct;

    private void OnValidate()
    {
        // Only vectors longer than unit length are shortened. A shorter vector stays short and
        // lowers every dot product.
        if (_viewingNormal.sqrMagnitude > 1f)
        {
            _viewingNormal.Normalize();
        }
    }

    void Update() {
        // When forward equals the normal, the dot is 1 and the renderers show. When it is
        // perpendicular, the dot is 0, which passes only when the minimum is 0.
        bool enabled = Vector3.Dot(_viewingNormal, transform.forward) >= _minimumDotProduct;
        foreach (MeshRenderer renderer in _meshRenderers)
        {
            // Assigned only on change, so unchanged renderers are not touched every frame.
            if (renderer.enabled != enabled)
            {
                renderer.enabled = enabled;
            }
        }
        foreach (SpriteRenderer renderer in _spriteRenderers)
        {
            if (renderer.enabled != enabled)
            {
                renderer.enabled = enabled;
            }
        }
    } 
}
