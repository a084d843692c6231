/*
 * Forwards show and hide requests for money particle spawners to the view that registered itself
 * through SetView. Every method calls that view directly, so SetView must have run before any of
 * them is used.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Wof3d.Features.MoneyParticles.View;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles
{
    public class MoneyParticlesPresenter : IMoneyParticlesPresenter, IMoneyParticlesExecutor
    {
        private readonly IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;
        private IMoneyParticlesView _moneyParticlesView;

        public void SetView(IMoneyParticlesView moneyParticlesView)
        {
            _moneyParticlesView = moneyParticlesView;
        }

        public void ShowMoneyParticlesSpawner(string spawnerId, float numberOfCoins, string audioId)
        {
            _moneyParticlesView.ShowMoneyParticlesSpawner(spawnerId, numberOfCoins, audioId);
        }

        public void HideMoneyParticlesSpawner(string spawnedId)
        {
            _moneyParticlesView.HideMoneyParticlesSpawner(spawnedId);
        }

        public void HideAllMoneyParticlesSpawners()
        {
            _moneyParticlesView.HideAllMoneyParticlesSpawners();
        }
    }
}
