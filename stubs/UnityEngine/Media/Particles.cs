// Stand-in for UnityEngine (Unity engine) ParticleSystem: play state, the particle array and the emission module.
// No particles are simulated, so a system holds only the particles set on it.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public Color32 startColor { get; set; }
            public float startSize { get; set; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        /// <summary>The emission module; like Unity's, a view whose setters write to its system.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool enabled
            {
                get { return m_System.m_EmissionEnabled; }
                set { m_System.m_EmissionEnabled = value; }
            }

            public MinMaxCurve rateOverTime
            {
                get { return m_System.m_Rate; }
                set { m_System.m_Rate = value; }
            }

            public MinMaxCurve rate
            {
                get { return m_System.m_Rate; }
                set { m_System.m_Rate = value; }
            }
        }

        private bool m_EmissionEnabled = true;
        private MinMaxCurve m_Rate = new MinMaxCurve(10f);
        private Particle[] m_Particles = new Particle[0];

        public float startRotation { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped => !isPlaying && !isPaused;
        public int particleCount => m_Particles.Length;
        public EmissionModule emission => new EmissionModule(this);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            isPlaying = true;
            isPaused = false;
            if (withChildren)
                foreach (var child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Play(false);
        }

        public void Pause() => Pause(true);

        public void Pause(bool withChildren)
        {
            if (isPlaying)
            {
                isPlaying = false;
                isPaused = true;
            }
            if (withChildren)
                foreach (var child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Pause(false);
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            isPaused = false;
            if (withChildren)
                foreach (var child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Stop(false);
        }

        /// <summary>
        /// withChildren is ignored, so only this system's particles are cleared. Unity also clears
        /// child systems when it is true.
        /// </summary>
        public void Clear(bool withChildren = true) => m_Particles = new Particle[0];

        /// <summary>Playing, or still holding particles.</summary>
        public bool IsAlive(bool withChildren = true)
        {
            if (isPlaying || m_Particles.Length > 0)
                return true;
            if (withChildren)
                foreach (var child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this && child.IsAlive(false))
                        return true;
            return false;
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_Particles.Length);
            Array.Copy(m_Particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles = new Particle[size];
            Array.Copy(particles, m_Particles, size);
        }

        public void SetParticles(Particle[] particles) => SetParticles(particles, particles.Length);
    }
}
