using com.norvedor.videobingo;
using com.norvedor.videobingo.meta;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>Meta screen mediators wired by hand, as their view's binder would, on views with no art.</summary>
    public class MetaViewMediatorTests
    {
        [Fact]
        public void MilestonePopupMediatorIgnoresACompletionSignalAfterItsViewIsRemoved()
        {
            EngineLoop.Reset();
            var popup = new GameObject("Milestones").AddComponent<MilestoneCompletePopup>();
            var mediator = new MilestoneCompletePopupMediator
            {
                pauseViewSignal = new PauseViewSignal(), resumeViewSignal = new ResumeViewSignal(), resetViewSignal = new ResetViewSignal(),
                resetViewPositionSignal = new ResetViewPositionSignal(), toggleInteractionSignal = new ToggleInteraction(),
                showCompletionPopupSignal = new ShowCompletionPopup(), showDialogSignal = new ShowDialogSignal(), view = popup,
            };
            mediator.OnRegister();
            popup.initViewSignal.Dispatch();
            // As View.OnDestroy does: the mediator's removal, then the view's cleanup.
            mediator.OnRemove();
            popup.Cleanup();

            mediator.showCompletionPopupSignal.Dispatch(-1);
        }
    }
}
