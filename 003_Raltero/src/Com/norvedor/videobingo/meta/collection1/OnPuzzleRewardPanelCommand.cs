/*
 * Command that, after the base Execute, only leaves a breadcrumb; puzzle reward data and the model
 * are injected into it.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class OnPuzzleRewardPanelCommand : VBCommand
    {
		[Inject]
		public PuzzleCompletePanelVO puzzleRewardVO { get; set; }

		[Inject]
		public MetagameCollection1Model metaModel { get; set; }

		public override void Execute()
		{
            base.Execute();
			VBLog.LeaveBreadcrumb ("[OnPuzzleRewardPanelCommand]: Executed");
		}
    }
}
