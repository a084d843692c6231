/*
 * Moves a Cinemachine tracked-dolly camera along its path in proportion to the scroll position,
 * scaled by how many items the container holds.
 */
using Cinemachine;
using UnityEngine;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyParallaxCamera : MonoBehaviour
    {

        [SerializeField] private CinemachineVirtualCamera camera;
        [SerializeField] private Transform _itemContainer;
        

        [SerializeField] private float parallaxMultiplierPerItem = 0.0375f;

        private CinemachineTrackedDolly dolly;
        void Start()
        {
            this.dolly = camera.GetCinemachineComponent<CinemachineTrackedDolly>();
        }

        public void ScrollChanged(Vector2 position)
        {
            
            // Requires Start to have run, since dolly is looked up there. For example, scroll x
            // 0.5 with 20 children and 0.0375 per item gives a path position of 0.5 * 0.0375 * 20
            // = 0.375.
            dolly.m_PathPosition = position.x * parallaxMultiplierPerItem * _itemContainer.childCount;
        }
    }
}
