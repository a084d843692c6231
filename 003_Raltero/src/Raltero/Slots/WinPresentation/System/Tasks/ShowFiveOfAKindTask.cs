/*
 * Requests the five-of-a-kind animation and completes only when the presenter raises
 * AnimationCompleted, unsubscribing first; unlike ShowBigWinTask, it has no condition check.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Sequences;
	using Raltero.Slots.WinPresentation.Features.FiveOAK;
	using Zenject;

	public class ShowFiveOfAKindTask : AbstractTask	{

		[Inject]
		public IFiveOakPresentationModel presenter;

		public override void Execute() {
			presenter.AnimationCompleted += OnComplete;
			presenter.RequestFiveOfAKind();
		}

		void OnComplete() {
			presenter.AnimationCompleted -= OnComplete;
			Complete();
		}
	}
}
