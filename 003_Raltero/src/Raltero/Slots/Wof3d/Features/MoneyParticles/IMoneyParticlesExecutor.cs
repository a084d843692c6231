/*
 * Shows a money particle spawner by id with a coin count and audio id, or hides one spawner or all
 * of them.
 */
namespace Raltero.Slots.Wof3d.Features.MoneyParticles
{
    public interface IMoneyParticlesExecutor
    {
        void ShowMoneyParticlesSpawner(string spawnerId, float numberOfCoins, string audioId);
        void HideMoneyParticlesSpawner(string spawnedId);
        void HideAllMoneyParticlesSpawners();
    }
}
