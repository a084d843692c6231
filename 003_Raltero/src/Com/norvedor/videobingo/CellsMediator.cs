/*
 * Initialises its CellsView on start and adds the path-finder collectible setup only when the main
 * game type is PathFinder. The view setter also stores the view in the base mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class CellsMediator : VBSceneMediator
    {
        private CellsView _view;

        [Inject]
        public new CellsView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public GameModel gameModel { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            if (gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
            {
                view.AddPathFinderComponents();
            }
        }
    }
}
