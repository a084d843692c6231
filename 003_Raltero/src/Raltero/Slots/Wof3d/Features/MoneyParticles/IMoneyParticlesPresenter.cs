/*
 * Takes the money particles view through SetView.
 */
using Raltero.Slots.Wof3d.Features.MoneyParticles.View;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles
{
    public interface IMoneyParticlesPresenter
    {
        void SetView(IMoneyParticlesView moneyParticlesView);
    }
}
