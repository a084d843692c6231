/*
 * Turns one money particle effect on and off by activating or deactivating its animator's object.
 * It also applies a coin count to the animator as a float parameter.
 */
using UnityEngine;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles.View
{
    public class MoneyParticlesSpawnerView : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        private bool _spawnOnEnable;
        private string _parameter;
        private float _numberOfCoins;

        private void OnEnable()
        {
            // The value is applied only in an OnEnable that follows an EnableSpawner call.
            // Clearing the flag stops later enables from applying it again, and DisableSpawner
            // also clears it.
            if (_spawnOnEnable)
            {
                _animator.SetFloat(_parameter, _numberOfCoins);
                _spawnOnEnable = false;
            }
        }

        public void EnableSpawner(string parameter, float numberOfCoints)
        {
            _parameter = parameter;
            _numberOfCoins = numberOfCoints;

            _spawnOnEnable = true;
            _animator.gameObject.SetActive(true);
        }

        public void DisableSpawner()
        {
            _spawnOnEnable = false;
            _animator.gameObject.SetActive(false);
        }
    }
}
