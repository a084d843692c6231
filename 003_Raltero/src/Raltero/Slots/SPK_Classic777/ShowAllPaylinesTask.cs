/*
 * Sequence task that asks the injected payline highlight presenter to show every payline, then
 * completes at once. Init must have run before Execute.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Zenject;


namespace Raltero.Slots.SPK_Classic777
{
	[SPKTask("ShowAllPaylinesTask")]
	
	public class ShowAllPaylinesTask : AbstractTask
	{
		[Inject]
		public void Init(IPaylinesHighlightPresenter inPayLineView)
		{
			payLineView = inPayLineView;
		}
		
		public override void Execute()
		{
			payLineView.ShowAllPaylines();
			Complete();
		}
		
		private IPaylinesHighlightPresenter payLineView;
	}
}
