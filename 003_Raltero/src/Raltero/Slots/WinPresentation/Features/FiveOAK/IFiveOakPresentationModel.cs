/*
 * Five of a kind animation channel: methods request it or report its end, and events announce a
 * requested and a completed animation.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK {
    public interface IFiveOakPresentationModel {
        event Action AnimationRequested;
        event Action AnimationCompleted;
        void NotifyAnimationCompleted();
        void RequestFiveOfAKind();
    }
}
