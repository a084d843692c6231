/*
 * MonoBehaviour base whose Init does nothing until a subclass overrides it.
 */
using UnityEngine;

namespace com.norvedor.videobingo {
	public class VBMonoBehaviour : MonoBehaviour 
    {
        public virtual void Init() 
        {
            
        }
    }
}
