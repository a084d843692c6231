/*
 * Forwards Show and Hide of a win line to the ToasterHighlightView assigned as View.
 * HotReelInstaller binds it as one instance under both of its interfaces.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Zenject;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class ToasterHighlightPresenter : IToasterHighlightPresenter, IWinMessagePresenter
    {
        public ToasterHighlightView View { private get; set; }

        public void Show(WinLineVO winLineVO)
        {
            View.Show(winLineVO);
        }

        public void Hide()
        {
            View.Hide();
        }
    }
}
