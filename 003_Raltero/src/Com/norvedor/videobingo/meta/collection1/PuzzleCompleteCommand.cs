/*
 * Finishes the current puzzle once its pieces are in place: it clears the gray state of every
 * piece, marks both the puzzle and its map location Completed, sets currentPuzzleSolved and makes
 * the puzzle panel unresponsive.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzleCompleteCommand : VBCommand
    {
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

		[Inject]
		public MetagameCollection1Model metaModel{ get; set; }

		[Inject]
		public PuzzlePanelResponsiveness puzzlePanelResponsive { get; set; }

		[Inject]
		public PuzzlePieceGrayed puzzPcGrayed { get; set; }

		public override void Execute()
		{
            base.Execute();
			// gray out all pieces
			int pzId = metaModel.currentPuzzleId;
			System.Collections.Generic.List<int> ord = metaModel.puzzleSetData.puzzlesData[pzId].order;
			for(int i = 0; i < ord.Count; i++)
			{
				puzzPcGrayed.Dispatch(i, false);
			}

			// change states, complete the puzzle
			int pzIdStatus = metaModel.currentPuzzleId;
			// The same index is used for puzzlesData and locationsData, so both lists follow
			// puzzle order; currentPuzzleSolved is what PuzzlePanelClosedCommand reads to fire
			// node completion.
			metaModel.puzzleSetData.puzzlesData[pzIdStatus].status = ENTRY_STATUS.Completed;
			metaModel.mapData.locationsData[pzIdStatus].status = ENTRY_STATUS.Completed;
			metaModel.currentPuzzleSolved = true;
			commonGameObjectRefs.GetAudioController().PlaySound("SFX_Puzzle_Complete", false);
			puzzlePanelResponsive.Dispatch(false);
		}
    }
}
