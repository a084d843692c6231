/*
 * Looks up money particle spawners by id in its serialized configuration and switches them on or
 * off. Show enables the first spawner whose id matches, passing it the shared animation parameter
 * and the coin count. It plays the audio clip only when a spawner matched and an audio id was
 * given. The view registers itself with the presenter when Zenject injects it.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.Wof3d.Features.MoneyParticles.Data;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles.View
{
    public class MoneyParticlesView : MonoBehaviour, IMoneyParticlesView
    {
        [SerializeField] private MoneyParticlesConfiguration _moneyParticlesConfiguration;

        private IMoneyParticlesPresenter _moneyParticlesPresenter;
        private IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;

        [Inject]
        private void Init(IMoneyParticlesPresenter moneyParticlesPresenter,
            IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController)
        {
            _moneyParticlesPresenter = moneyParticlesPresenter;
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
            _moneyParticlesPresenter.SetView(this);
        }

        public void ShowMoneyParticlesSpawner(string spawnerId, float numberOfCoins, string audioId = null)
        {
            foreach (var spawnerConfig in _moneyParticlesConfiguration.SpawnerConfigs)
            {
                // The string comparison is ordinal. An id with no match does nothing, and if ids
                // repeat, only the first matching entry is used.
                if (spawnerConfig.SpawnerId == spawnerId)
                {
                    spawnerConfig.Spawner.EnableSpawner(
                        _moneyParticlesConfiguration.AnimationParameter, 
                        numberOfCoins
                        );
                    if (audioId != null)
                    {
                        _animationDrivenAudioPlayerController.PlayOneShotClip(audioId);
                    }
                    break;
                }
            }
        }

        public void HideMoneyParticlesSpawner(string spawnerId)
        {
            foreach (var spawnerConfig in _moneyParticlesConfiguration.SpawnerConfigs)
            {
                if (spawnerConfig.SpawnerId == spawnerId)
                {
                    spawnerConfig.Spawner.DisableSpawner();
                    break;
                }
            }
        }

        public void HideAllMoneyParticlesSpawners()
        {
            // Disables every configured spawner, whether or not it was shown.
            foreach (var spawnerConfig in _moneyParticlesConfiguration.SpawnerConfigs)
            {
                spawnerConfig.Spawner.DisableSpawner();
            }
        }
    }
}
