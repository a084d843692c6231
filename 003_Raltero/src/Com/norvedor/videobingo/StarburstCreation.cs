/*
 * In Awake, fans the listed particle emitters evenly around the Z axis and sets each one's start
 * rotation half a slice behind its angle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class StarburstCreation : MonoBehaviour
    {
        public List<ParticleSystem> shurikenEmitters;

        void Awake()
        {
            float rotation = 0;
            int count = shurikenEmitters.Count;
            float slice = 360f / count;

            for ( int i = 0; i < count; i++ )
            {
                shurikenEmitters[i].transform.localEulerAngles = new Vector3( 0, 0, rotation + slice * i );
                // Example: four emitters give 90-degree slices, angles 0, 90, 180 and 270, and
                // start rotations of -45, 45, 135 and 225 degrees, converted to radians.
                shurikenEmitters[i].startRotation = ( slice * i - slice / 2 ) * Mathf.Deg2Rad;
            }
        }

        void Start()
        {
            
        }

        void Update()
        {
            
        }
    }
}
