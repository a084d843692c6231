/*
 * Mediates the end-of-free-round popup. It hides the popup at init, clears the player's free-round
 * flag when OK is pressed, and destroys the popup panel on cleanup.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo
{
    public class FreeRoundEndFTUEMediator : VBSceneMediator
    {
        private FreeRoundEndFTUEView _view;
        
        [Inject]
        public FreeRoundEndFTUEView view
        {
            get => _view;
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        
        [Inject]
        public PlayerModel playerModel { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            
            view.InitView();

            if (view.OKBtn != null)
            {
                view.OKBtn.onClick.AddListener(OnFreeRoundClosed);
            }
            
            // Zero duration, so the popup starts scaled from 1 to 0 at once.
            view.HideWithAnim(0f);
        }

        /// <summary>
        /// Clears the flag first, then shrinks the panel over 0.1 seconds.
        /// </summary>
        private void OnFreeRoundClosed()
        {
            playerModel.FreeRoundSession = false;
            view.HideWithAnim(0.1f);
        }

        public override void Cleanup()
        {
            try
            {
                // OKBtn is optional, so listener add and remove are both guarded.
                if (view.OKBtn != null)
                {
                    view.OKBtn.onClick.RemoveListener(OnFreeRoundClosed);
                }
                
                UnityEngine.Object.Destroy(view.popupPanel);
                view.popupPanel = null;
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[FreeRoundEndFTUEMediator]: Cleanup: Error", e));
            }
            finally
            {
                // In finally, so base cleanup runs even if removing the listener or destroying the
                // panel throws.
                base.Cleanup();
            }
        }
    }
}
