/*
 * Handles a tap on a puzzle piece as a two-tap swap. The first tap selects and highlights a piece
 * through clickedPcId, a tap on the same piece deselects it, and a tap on another piece swaps the
 * two in the model's order, starts the swap animation and waits for SwapAnimComplete.
 * swapInProgress blocks further taps until the animation ends, and Retain/Release keep the command
 * alive across that wait.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzlePcClickCommand : VBCommand
    {
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

		[Inject]
		public int currId { get; set; }

		[Inject]
		public PuzzlePieceHighlight puzzPcHighlight { get; set; }

		[Inject]
		public PuzzlePieceGrayed puzzPcGrayed { get; set; }

		[Inject]
		public MetagameCollection1Model metaModel { get; set; }

		[Inject]
		public PuzzlePieceResponsive pieceResponsive { get; set; }

		[Inject]
		public SwapAnimComplete swapAnimComplete { get; set; }

		[Inject]
		public SwapPieces swapSignal { get; set; }

		[Inject]
		public PuzzleComplete puzzComplete { get; set; }

		public override void Execute()
		{
            base.Execute();
			if(!metaModel.swapInProgress)
			{
				if(metaModel.puzzleSetData.clickedPcId < 0)
				{
					// activate highlight tween
					metaModel.puzzleSetData.clickedPcId = currId;
					puzzPcHighlight.Dispatch(currId, true);
				}
				else
				{
					if(metaModel.puzzleSetData.clickedPcId == currId)
					{
						// turn off highlight
						puzzPcHighlight.Dispatch(currId, false);
						metaModel.puzzleSetData.clickedPcId = -1;
					}
					else
					{
						// Set before the swap starts so any tap during the animation is dropped;
						// OnSwapComplete clears it.
						metaModel.swapInProgress = true;
                        OnSecondClick();
                        Retain();
                    }
				}
			}
		}

		private void OnSecondClick()
		{
			puzzPcHighlight.Dispatch(currId, true);
			pieceResponsive.Dispatch(metaModel.puzzleSetData.clickedPcId, false);
			pieceResponsive.Dispatch(currId, false);
			Swap();
		}

		/// <summary>
		/// Swaps piece values in the order list, not slot indices: with order [2,0,1], orig 0 and
		/// currId 1 are found at slots 1 and 2, giving [2,1,0].
		/// </summary>
		private void Swap()
		{
			commonGameObjectRefs.GetAudioController().PlaySound("SFX_Puzzle_SwapTile", false);
			int orig = metaModel.puzzleSetData.clickedPcId;
			List<int> order = metaModel.puzzleSetData.puzzlesData[metaModel.currentPuzzleId].order;
			int origStored = -1;
			int currStored = -1;
			for(int i = 0; i < order.Count; i++)
			{
				if(order[i] == orig)
					origStored = i;
				else if(order[i] == currId)
					currStored = i;
			}
			order[origStored] = currId;
			order[currStored] = orig;

			// The listener is added before the dispatch so the completion is not missed, and
			// OnSwapComplete removes it so later animations do not call back into this command.
			swapAnimComplete.AddListener(OnSwapComplete);
			swapSignal.Dispatch(orig, currId);
		}

		private void OnSwapComplete()
		{
			swapAnimComplete.RemoveListener(OnSwapComplete);
			int orig = metaModel.puzzleSetData.clickedPcId;
			puzzPcHighlight.Dispatch(orig, false);
			puzzPcHighlight.Dispatch(currId, false);
			metaModel.puzzleSetData.clickedPcId = -1;
			// Both highlights and the selection are cleared first; the board counts as solved only
			// when every slot holds its own index.
			if(CheckForCompletion())
			{
				puzzComplete.Dispatch();
			}
			else
			{
				List<int> order = metaModel.puzzleSetData.puzzlesData[metaModel.currentPuzzleId].order;
				// A piece back in its own slot is made unresponsive and un-grayed so it stays
				// fixed in place.
				if (order[orig] == orig) {
					pieceResponsive.Dispatch (orig, false);
					puzzPcGrayed.Dispatch (orig, false);
				} else {
					puzzPcGrayed.Dispatch (currId, true);
					pieceResponsive.Dispatch (orig, true);
				}

				if (order[currId] == currId) {
					pieceResponsive.Dispatch (currId, false);
					puzzPcGrayed.Dispatch (currId, false);
				} else {					
					puzzPcGrayed.Dispatch (currId, true);
					pieceResponsive.Dispatch (currId, true);
				}
			}
			metaModel.swapInProgress = false;
            Release();

        }

		/// <summary>
		/// Setting i to order.Count ends the loop at the first mismatch; an empty order counts as
		/// complete.
		/// </summary>
		private bool CheckForCompletion()
		{
			bool complete = true;
			List<int> order = metaModel.puzzleSetData.puzzlesData[metaModel.currentPuzzleId].order;
			for(int i = 0; i < order.Count; i++)
			{
				if(order[i] != i)
				{
					complete = false;
					i = order.Count;
				}
			}
			return complete;
		}
    }
}
