/*
 * Handles closing the puzzle panel: clears openPuzzleId and, once init is done and the metagame is
 * unfinished, saves an in-progress puzzle and then either reports node completion or shows the
 * metagame again.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzlePanelClosedCommand : VBCommand
    {
		[Inject]
		public ProgressionPanelResponsiveness progResponsive { get; set; }

		[Inject]
		public SaveMetaGameDataSignal saveData { get; set; }

		[Inject]
		public MetagameCollection1Model metaModel{ get; set; }

		[Inject]
		public MetaNodeCompletionSignal nodeComplete { get; set; }

		[Inject]
		public ShowMetagameCollection1 showMeta { get; set; }

		public override void Execute()
		{
            base.Execute();
			metaModel.openPuzzleId = -1;

			// Before init is done, closing only clears openPuzzleId.
			if(metaModel.initDone)
			{
				progResponsive.Dispatch ( true );
				// Save and continue mini game, otherwise reopen progression
				if(!metaModel.metagameComplete)
				{
					int pzId = metaModel.currentPuzzleId;

					// The status checked is that of currentPuzzleId, which is not necessarily the
					// puzzle whose panel was just closed.
					if(metaModel.puzzleSetData.puzzlesData[pzId].status == ENTRY_STATUS.InProgress)
					{
						saveData.Dispatch(false);
					}
						
					if(metaModel.currentPuzzleSolved)
					{
						nodeComplete.Dispatch();
					}
					else
					{
						showMeta.Dispatch();
					}
				}
			}
		}
    }
}
