/*
 * Mediates one puzzle piece. On RestorePuzzleState it loads the piece's sprite from the puzzle's
 * image list. It forwards a click as PuzzlePieceClicked with the piece id, but only while the
 * panel is responsive. It shows or hides the piece's highlight when a highlight signal names this
 * piece.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzlePieceMediator : VBSceneMediator
    {
        private PuzzlePieceView _view;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

		[Inject]
		public PuzzlePieceView view 
		{
			get { return _view; }
			set
			{
				_view = value; 
				base.view = _view;
			}
		}

        [Inject]
        public PuzzlePieceClicked puzzPcClicked { get; set; }

		[Inject]
		public PuzzlePieceHighlight puzzPcHighlight { get; set; }

        [Inject]
        public RestorePuzzleState puzzState { get; set; }

        [Inject]
        public MetagameCollection1Model metaModel { get; set; }

        [Inject]
        public MetagameCollectionAssets assetManager { get; set; }

        [Inject]
		public PuzzlePanelResponsiveness puzzlePanelResponsive { get; set; }
        
        /// <summary>
        /// This is a panel-wide gate set by PuzzlePanelResponsiveness. It is separate from the
        /// view's per-piece Responsive flag, which filters clicks before Clicked is ever sent.
        /// </summary>
        private bool _canClickPiece;
		
		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
            _canClickPiece = true;
			view.Clicked.AddListener(OnClicked);
			puzzPcHighlight.AddListener(OnHighlight);
			puzzState.AddListener(OnPuzzInit);
			puzzlePanelResponsive.AddListener(OnPuzzResponsive);
		}

        private void OnPuzzResponsive(bool val)
		{
			_canClickPiece = val;
		}

        private void OnPuzzInit(PuzzleStateVO vo)
        {
            var puzzleData = metaModel.puzzleSetData.puzzlesData[vo.id];
            // The piece's id is used as an index into the puzzle's image names, so each id must be
            // a valid index into that list.
            var imageName = puzzleData.staticData.images[view.id];
            var spr = assetManager.GetSpriteByName(imageName);
            view.SetImage(spr);
        }

        private void OnClicked()
		{
            if (_canClickPiece)
            {
                // The select sound plays only for clicks that pass the gate.
                commonGameObjectRefs.GetAudioController().PlaySound("SFX_Puzzle_SelectTile", false);
                puzzPcClicked.Dispatch(view.id);
            }
		}
		
		private void OnHighlight(int id, bool val)
		{
			// Every piece mediator receives each highlight signal, and only the one whose view id
			// matches reacts.
			if(id == view.id)
			{
				view.ShowHighlight(val);
			}
		}

		public override void Cleanup()
		{
			try
			{
				view.Clicked.RemoveListener(OnClicked);
				puzzPcHighlight.RemoveListener(OnHighlight);
                puzzState.RemoveListener(OnPuzzInit);
				puzzlePanelResponsive.RemoveListener(OnPuzzResponsive);
			}
			catch(Exception e)
			{
				VBLog.LogHandledException(new LogException("[PuzzlePieceMediator]: Cleanup: Error", e));
			}
		    finally
		    {
		        base.Cleanup();
		    }
		}
	}
}
