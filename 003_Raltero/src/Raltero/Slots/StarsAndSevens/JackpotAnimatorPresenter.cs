/*
 * Holds the jackpot view so tasks can reach the scene object; JackpotAnimatorView sets it during
 * injection.
 */
using Raltero.Slots.WinPresentation.Features.WinLines;
using Zenject;

namespace Raltero.Slots.StarsAndSevens
{
    public class JackpotAnimatorPresenter:IJackpotAnimatorPresenter
    {
        public JackpotAnimatorView view { get; set; }
    }
}
