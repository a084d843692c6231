/*
 * Links one PuzzleView to the puzzle signals. OnInit sets up the view, subscribes to the view's
 * signals and to the injected signals, gives PuzzleView its shared normal and gray materials, and
 * hides the view. A RestorePuzzleState signal loads the piece order and title, then lays the
 * pieces out either with an animation or at once. A swap request goes to view.SwapPieces, and the
 * view's AnimationComplete is passed on as SwapAnimComplete. After the fly-in animation, the
 * view's SetPuzzleState makes this mediator send per-piece responsiveness. Completion and closing
 * switch the back-to-bingo and help buttons.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzleMediator : VBSceneMediator
    {
        private PuzzleView _view;
        /// <summary>
        /// This is the piece-id sequence from the latest PuzzleStateVO: entry i is the id of the
        /// piece in slot i. OnPuzzInit sets it.
        /// </summary>
        private List<int> _order;

        [Inject]
        public PuzzleView view
        {
            get { return _view; }
            set
            {
                _view = value;
                // The view is also stored on the base mediator so that base lifecycle code works
                // with the same instance.
                base.view = _view;
            }
        }

        [Inject]
		public PuzzlePieceHighlight puzzPcHighlight { get; set; }
		
		[Inject]
		public PuzzlePieceGrayed puzzPcGrayed { get; set; }

        [Inject]
        public RestorePuzzleState puzzState { get; set; }

        [Inject]
        public PuzzleInit puzzInit { get; set; }

        [Inject]
        public ShowPuzzlePanel showPuzzle { get; set; }

        [Inject]
        public PuzzlePieceResponsive pieceResponsive { get; set; }

        [Inject]
        public SwapAnimComplete swapAnimComplete { get; set; }
        
        [Inject]
        public SwapPieces swapSignal { get; set; }
        
        [Inject]
        public PuzzlePanelClosed puzzClosed { get; set; }

        [Inject]
        public PuzzleComplete puzzComplete { get; set; }

        [Inject]
        public MetagameCollectionAssets assetManager { get; set; }

        [Inject]
        public MetagameCollection1Model metaModel { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.AnimationComplete.AddListener(OnSwapComplete);
            view.Closed.AddListener(OnClosed);
			view.SetPuzzleState.AddListener(SetCurrentPuzzleState);

			// These materials are static on PuzzleView and shared by all puzzle views. They must
			// be set before SetPieceGrayed runs, or pieces receive a null material.
			PuzzleView.SetNormalMaterial(assetManager.GetMaterialByName("DefaultMaterial"));
			PuzzleView.SetTintMaterial(assetManager.GetMaterialByName("GrayMaterial"));

            puzzState.AddListener(OnPuzzleState);
            puzzInit.AddListener(OnPuzzInit);
            showPuzzle.AddListener(OnShowPuzzlePanel);
            pieceResponsive.AddListener(SetPieceResponsiveness);
            puzzPcGrayed.AddListener(SetPieceGrayed);
            swapSignal.AddListener(OnSwapSignal);
            puzzComplete.AddListener(OnPuzzComplete);

			view.metaGameObjectRefs = this.metaGameObjectRefs;
            // Listeners are already attached at this point, and HideQuick sends view.Closed. Init
            // therefore runs OnClosed too, which turns the back and help buttons on and sends
            // puzzClosed.
            view.HideQuick();
        }

        private void OnPuzzComplete()
        {
            // After a 0.2 second pause, the pieces snap to their home slots. The back button is
            // hidden and help is disabled, so only the complete button leads out.
            LeanTween.delayedCall(0.2f, delegate
            {
                view.AnimateToClosestPosition();
                metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
                view.ShowCompleteButton(true);
            });
        }

        /// <summary>
        /// This runs whenever the view sends Closed, which happens on every HideQuick, including
        /// the end of HideAnimate.
        /// </summary>
        private void OnClosed()
        {
            metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            puzzClosed.Dispatch();
        }

        private void OnSwapSignal(int first, int second)
        {
            view.SwapPieces(first, second);
        }

        private void OnShowPuzzlePanel(bool show, bool quick)
        {
            if (show)
            {
                if (quick)
                {
                    view.ShowQuick();
                }
                else
                {
                    view.ShowAnimate();
                }
            }
            else
            {
                if (quick)
                {
                    view.HideQuick();
                }
                else
                {
                    view.HideAnimate();
                }
            }
        }

        private void OnPuzzInit(PuzzleStateVO vo)
        {
            _order = vo.sequence;
            // vo.id selects the puzzle's static data, and only its configured name is used here,
            // as the panel title.
            var puzzleData = metaModel.puzzleSetData.puzzlesData[vo.id];
            var puzzleName = puzzleData.staticData.config.name;
            view.SetName(puzzleName);
        }

        private void OnPuzzleState(PuzzleStateVO vo)
        {
            // OnPuzzInit runs first so that _order is set before any layout call uses it.
            OnPuzzInit(vo);
            if (vo.showAnim)
            {
                // In the animated path, the close and complete buttons stay hidden. The view turns
                // the back and help buttons on again and sends SetPuzzleState when the fly-in
                // ends.
                view.ShowPiecesPositionAnimated(_order);
                view.ShowCloseButton(false);
                view.ShowCompleteButton(false);
            }
            else
            {
                // Completed puzzles are laid out unpadded at their home positions and show the
                // close button. Unfinished ones are padded, and the back and help buttons remain
                // usable.
                view.ShowPiecesPositionQuick(_order, !vo.completed);
                view.ShowCloseButton(vo.completed);
                metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(!vo.completed);
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = !vo.completed;
            }
        }

        private void OnSwapComplete()
        {
			swapAnimComplete.Dispatch ();
        }

        private void SetPieceResponsiveness(int id, bool responsive)
        {
            view.SetResponsiveness(id, responsive);
        }

        private void SetPieceGrayed(int id, bool gray)
        {
            view.SetPieceGrayed(id, gray);
        }

        /// <summary>
        /// Searches _order one entry at a time and returns the slot that holds the given piece id.
        /// It throws if the id is absent.
        /// </summary>
        private int GetIndex(int pcId)
        {
            int l = _order.Count;
            for (int i=0; i<l; i++)
            {
                if (_order[i] == pcId)
                {
                    return i;
                }
            }
            throw new Exception(string.Format("Out of bounds exception: id {0} is not found in the order array", pcId));
        }

		private void SetCurrentPuzzleState()
		{
            // A piece counts as in place when the model's order for the open puzzle has value i at
            // slot i. Such a piece becomes unresponsive, and every other piece becomes responsive.
            // For example, order [0,2,1] makes piece 0 unresponsive and pieces 1 and 2 responsive.
            // The slot index i is sent as the piece id.
            var desiredOrder = metaModel.puzzleSetData.puzzlesData[metaModel.openPuzzleId].order;
			for (int i = 0; i < desiredOrder.Count; i++)
			{
                if (desiredOrder[i] == i)
                {
                    pieceResponsive.Dispatch(i,false);
                }
                else
                {
                    pieceResponsive.Dispatch(i,true);
                }
			}
		}

		/// <summary>
		/// Removes the listeners added in OnInit.
		/// </summary>
		public override void Cleanup()
		{
			try
			{
				// An exception partway through stops the remaining removals, but base.Cleanup
				// still runs in the finally block.
				puzzState.RemoveListener(OnPuzzleState);
				puzzInit.RemoveListener(OnPuzzInit);
				showPuzzle.RemoveListener(OnShowPuzzlePanel);
				pieceResponsive.RemoveListener(SetPieceResponsiveness);
				puzzPcGrayed.RemoveListener(SetPieceGrayed);
				swapSignal.RemoveListener(OnSwapSignal);
				view.Closed.RemoveListener(OnClosed);
				view.AnimationComplete.RemoveListener(OnSwapComplete);
				view.SetPuzzleState.RemoveListener(SetCurrentPuzzleState);
                puzzComplete.RemoveListener(OnPuzzComplete);
			}
			catch(Exception e)
			{
				VBLog.LogHandledException(new LogException("[PuzzleMediator]: Cleanup: Error", e));
			}
		    finally
		    {
		        base.Cleanup();
		    }
		}
	}
}
