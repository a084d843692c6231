/*
 * Presenter for the Magic Money win panel that forwards its calls to the view.
 * MMWinPresentaionView.Init sets View, and ShowWin passes the completion callback on to the view.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMWinPresnter : IMMWinPresneter
    {
        public MMWinPresentaionView View { get; set; }
        

        public void ActivatePanel()
        {
            View.ActivatePanel();
        }

        public void Start(long winAmount,Action onCompleteCallback)
        {
            View.ShowWin(winAmount,onCompleteCallback);
        }
    }
}
