/*
 * Forwards the jackpot popup request to the view, which assigns itself to View during its own
 * injection.
 */
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MonteCarlo;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMJackpotExtraPresenter:IMMJackpotExtraPresenter
    {
        public MMJackpotView View { get; set; }

        public void ShowJackpotPopUP()
        {
            View.ShowJackPotPopUp();
        }
    }
}
