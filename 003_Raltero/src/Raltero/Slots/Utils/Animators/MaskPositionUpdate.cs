using UnityEngine;

namespace Raltero.Slots.Utils.Animators
{
    /// <summary>
    /// This class is for using in animator and need propagating a masked pos in a renderer object
    /// </summary>
    public class MaskPositionUpdate : MonoBehaviour
    {
        public Renderer[] maskedSprites;

        /// <summary>
        /// Runs in LateUpdate so that the position the animator wrote this frame is the one pushed
        /// to the "_Pos" shader property.
        /// </summary>
        void LateUpdate()
        {
            foreach (var renderer in maskedSprites)
            {
                // Renderer.material gives each renderer its own material instance, so the value is
                // not shared with other users of the same asset.
                renderer.material.SetVector("_Pos", transform.position);
            }
        }
    }
}
