/*
 * Opens the puzzle for a map location: it records the location as the open puzzle, moves input
 * from the progression panel to the puzzle panel, sends the saved piece order for restoring, and
 * then either locks a completed puzzle or grays its misplaced pieces.
 */
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class ShowPuzzlePanelCommand : VBCommand
    {
		[Inject]
		public MetagameCollection1Model metaModel{ get; set; }

		[Inject]
		public int locId { get; set; }

		[Inject]
		public RestorePuzzleState puzzState { get; set; }

		[Inject]
		public ShowPuzzlePanel showPuzzle { get; set; }

		[Inject]
		public ProgressionPanelResponsiveness progResponsive { get; set; }

		[Inject]
		public PuzzlePanelResponsiveness puzzlePanelResponsive { get; set; }

		[Inject]
		public PuzzlePieceGrayed puzzPcGrayed { get; set; }

		[Inject]
		public PuzzlePieceResponsive pieceResponsive { get; set; }

		public override void Execute()
		{
            base.Execute();
			
			// SaveMetagameDataCommand compares this with currentPuzzleId to decide whether to send
			// tile positions; it is reset to -1 when the panel closes.
			metaModel.openPuzzleId = locId;
			PuzzleData pzData = metaModel.puzzleSetData.puzzlesData [locId];
			progResponsive.Dispatch (false);
			showPuzzle.Dispatch (true, false);
			PuzzleStateVO vo = new PuzzleStateVO();
			vo.id = locId;
			// vo.sequence refers to the model's own order list, since assigning a List reference
			// does not copy it.
			vo.sequence = pzData.order;
			vo.showAnim = pzData.isNew;
			vo.completed = (pzData.status == ENTRY_STATUS.Completed ? true : false);
			// Cleared after the VO has copied it, so showAnim is true only on the first opening
			// after isNew was set.
			pzData.isNew = false;
			puzzState.Dispatch(vo);
			if(pzData.status == ENTRY_STATUS.Completed) 
			{
				puzzlePanelResponsive.Dispatch(false);
			} 
			else 
			{
				puzzlePanelResponsive.Dispatch(true);
				// Mark pieces that are not in correct positions
				SetPuzzleState();
			}
		}

		/// <summary>
		/// Grays each slot whose index differs from its value; for order [1,0,2] slots 0 and 1 are
		/// grayed.
		/// </summary>
		private void SetPuzzleState()
		{
			System.Collections.Generic.List<int> ord = metaModel.puzzleSetData.puzzlesData[metaModel.openPuzzleId].order;
			for (int i = 0; i < ord.Count; i++) {
				if(ord[i] != i)
				{
					puzzPcGrayed.Dispatch(i, true);
				}
			}
		}
    }
}
