/*
 * Connects a CellView to injected services. On init it initialises the view, hands it the audio
 * controller and game model, and listens for the game-start signal to hide the number text of cell
 * id 12; Cleanup removes that listener.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class CellMediator : VBSceneMediator
    {
        private CellView _view;

        [Inject]
        public new CellView view
        {
            get
            {
                return _view;
            }
            // Also sets the base mediator's view, so both refer to the same CellView.
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public AssetManager assetmanager { get; set; }

        [Inject]
        public PlayGameCardSetupSignal playGameCardSetupSignal { get; set; }

        [Inject]
        private VBAudioController vbAudioController;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            // CellView uses these for daub sounds and for choosing daub sprites by game type.
            view.vbAudioController = vbAudioController;
            view.gameModel = gameModel;
            playGameCardSetupSignal.AddListener(OnPlayGameAnim);
        }

        public override void Cleanup()
        {
            try
            {
                playGameCardSetupSignal.RemoveListener(OnPlayGameAnim);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CellMediator]: Cleanup: Error", e));
            }
            finally
            {
                // Runs even when listener removal fails, after the error is logged.
                base.Cleanup();
            }
        }

        private void OnPlayGameAnim(GameStartDataVO vo)
        {
            // Id 12 is the centre of the 5x5 grid; the text of every other cell is shown.
            view.textRenderer.gameObject.SetActive(view.id != 12);
        }
    }
}
