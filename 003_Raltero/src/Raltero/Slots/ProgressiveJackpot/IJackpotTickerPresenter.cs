/*
 * Lets a jackpot ticker view attach itself to the presenter that drives it.
 */
namespace Raltero.Slots.ProgressiveJackpot
{
    public interface IJackpotTickerPresenter
    {
        void RegisterView(IJackpotTickerView view);
    }
}
