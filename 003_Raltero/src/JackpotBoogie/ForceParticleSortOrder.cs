/*
 * Applies the serialized sorting layer name and order to this object's Renderer in Start, which
 * ExecuteInEditMode also runs in the editor.
 */
using UnityEngine;

namespace JackpotBoogie
{
    [ExecuteInEditMode, RequireComponent(typeof(ParticleSystem))]
    public class ForceParticleSortOrder : MonoBehaviour
    {
        [SerializeField]
        private string sortingLayer = "Default";
        [SerializeField]
        private int sortingOrder = 0;

        void Start()
        {
            GetComponent<Renderer>().sortingOrder = sortingOrder;
            GetComponent<Renderer>().sortingLayerName = sortingLayer;
        }
    }
}
