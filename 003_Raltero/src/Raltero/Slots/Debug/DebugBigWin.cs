/*
 * Debug trigger that copies the integer shown in the scene's win count-up text into the win
 * provider as the total win, then starts the big-win presentation.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.Features.BigWin;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Debug
{
    public class DebugBigWin : MonoBehaviour
    {
        [Inject] private IBigWinBridge bigWinBridge;
        [Inject] private IWinDataProvider winDataProvider;
        
        public void Trigger()
        {
            Text totalWinText = GameObject.Find("WinCountUpText").GetComponent<Text>();

            // Text that is not an integer makes int.Parse throw before the presentation starts.
            winDataProvider.TotalWin = int.Parse(totalWinText.text);

            bigWinBridge.Start();
        }
    }
}
