/*
 * Each LateUpdate pins the chosen axes of live particles. It copies up to 1000 particles into a
 * reused buffer, sets the locked x, y or z to 0.01, and writes the same count back.
 */
using UnityEngine;

namespace Raltero.Slots.SPK_Classic777
{
	public class LockParticlesToAxis : MonoBehaviour
	{

		ParticleSystem _system;
		/// <summary>
		/// Allocated once, so reading particles each frame allocates nothing.
		/// </summary>
		ParticleSystem.Particle[] _particles = new ParticleSystem.Particle[1000];
		public bool lockX;
		public bool lockY;
		public bool lockZ;

		public float xVal = 0.01f;
		public float yVal = 0.01f;
		public float zVal = 0.01f;

		void Awake ()
		{
			_system = GetComponent<ParticleSystem> ();
		}

		void LateUpdate () {
			int _liveParticles = _system.GetParticles (_particles);

			Vector3 pos;
			for (int i = 0; i < _liveParticles; ++i)
			{
				pos = _particles [i].position;

				if (lockX) pos.x = 0.01f;
				if (lockY) pos.y = 0.01f;
				if (lockZ) pos.z = 0.01f;
				_particles [i].position = pos;
			}

			_system.SetParticles (_particles, _liveParticles);
		}

	}
}
