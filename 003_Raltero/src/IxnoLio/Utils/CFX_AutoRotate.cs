using UnityEngine;

namespace IxnoLio.Utils
{
    /// <summary>
    /// Automatically rotates the object at a rate determined by the time and the serialized rotation value.
    /// </summary>
    public class CFX_AutoRotate : MonoBehaviour
    {
        public Space space = Space.Self;
        public Vector3 rotation; // Rotation speed, degrees per second.

        /// <summary>
        /// Scaling by deltaTime keeps the speed in degrees per second whatever the frame rate.
        /// </summary>
        void Update()
        {
            transform.Rotate(rotation * Time.deltaTime, space);
        }
    }
}
