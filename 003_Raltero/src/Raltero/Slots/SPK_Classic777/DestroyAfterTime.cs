/*
 * Destroys its game object the set number of seconds after Start.
 */
using UnityEngine;

namespace Raltero.Slots.SPK_Classic777
{
	public class DestroyAfterTime : MonoBehaviour
	{
		public float time = 1.0f;

		void Start()
		{
			Invoke ("KillSelf", time);
		}

		void KillSelf()
		{
			Destroy (gameObject);
		}
	}
}
