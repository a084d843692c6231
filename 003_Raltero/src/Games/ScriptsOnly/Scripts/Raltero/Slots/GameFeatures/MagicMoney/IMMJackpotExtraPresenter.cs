/*
 * Exposes the jackpot view and a call that shows the jackpot popup.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public interface IMMJackpotExtraPresenter
    {
        MMJackpotView View { get; }

        void ShowJackpotPopUP();
    }
}
