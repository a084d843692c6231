/*
 * Drives the lock overlay on a machine tile. It plays a show state when it starts and sets an
 * animator bool to unlock. It raises an event when the unlock animation starts, so the tile can
 * switch itself to unlocked.
 */
using System;
using UnityEngine;


namespace Raltero.Modules.Sublobby
{
    public class SublobbyMachineLock : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        [Header("states")]
        [SerializeField] private string _showStateName;

        [Header("booleans")]
        [SerializeField] private string _unlockBool;

        [Header("particles")]
        [SerializeField]
        private ParticleSystem _unlockParticles;

        public event Action UnlockAnimationStartEvent;

        public void Start()
        {
            this._animator.Play(this._showStateName);
        }

        public void StartUnlockAnimation()
        {
            // SublobbyMachineView subscribes its Unlock method here in SetMachine. Raising this
            // plays the tile's unlock state, reports its SKU and re-enables its button.
            this.UnlockAnimationStartEvent?.Invoke();
        }

        public void Disable()
        {
            this.gameObject.SetActive(false);
        }

        public void Unlock()
        {
            _animator.SetBool(_unlockBool, true);
        }

        private void OnDisable()
        {
            // Clearing the bool on disable means the lock starts from its locked state if the
            // object is enabled again.
            this._animator.SetBool(_unlockBool, false);
        }

        private void SpawnParticles()
        {
            _unlockParticles.Play();
        }
    }
}
