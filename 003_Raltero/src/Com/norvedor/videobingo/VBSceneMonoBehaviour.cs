/*
 * Scene-level MonoBehaviour base whose Init does nothing until a subclass overrides it.
 */
using UnityEngine;

namespace com.norvedor.videobingo {
	public class VBSceneMonoBehaviour : MonoBehaviour 
    {
        public virtual void Init() 
        {
            
        }
    }
}
