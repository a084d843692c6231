/*
 * Shows spawners by id with a float coin count; audioId defaults to null here, while the executor
 * requires it.
 */
namespace Raltero.Slots.Wof3d.Features.MoneyParticles.View
{
    public interface IMoneyParticlesView
    {
        void ShowMoneyParticlesSpawner(string spawnerId, float numberOfCoins, string audioId = null);
        void HideMoneyParticlesSpawner(string spawnerId);
        void HideAllMoneyParticlesSpawners();
    }
}
