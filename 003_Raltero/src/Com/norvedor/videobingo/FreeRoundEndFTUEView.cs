/*
 * Popup view for the end of a free round. Scale tweens grow or shrink the panel, and the overlay
 * jumps to the final scale only when the tween completes. Only one tween is tracked, so a new
 * animation first cancels the previous one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class FreeRoundEndFTUEView : VBSceneView
    {
        public Button OKBtn;
       
        public GameObject popupPanel;
        public GameObject overlay;
        
        /// <summary>
        /// The running panel tween, or null once cancelled.
        /// </summary>
        private LTDescr _tween;
        
        public override bool InitView()
        {
            base.InitView();
            
            return true;
        }
        
        public void ShowFreeRoundPopup()
        {
            // Shows over 0.2 seconds.
            ShowWithAnim(0.2f);
        }

        public void ShowWithAnim( float duration = 0.5f )
        {
            AnimatePopup(0, 1, duration);
        }

        public void HideWithAnim( float duration = 0.5f )
        {
            AnimatePopup(1, 0, duration);
        }

        /// <summary>
        /// Snaps the panel to scaleFrom, then tweens linearly to scaleTo. Example: AnimatePopup(1,
        /// 0, 0.1f) sets the panel to 1 and shrinks it over 0.1 s. The overlay goes to 0 only after
        /// that.
        /// </summary>
        public void AnimatePopup(float scaleFrom, float scaleTo, float durationInSec = 0.5f)
        {
            RemoveTween();
            
            popupPanel.transform.localScale = Vector3.one * scaleFrom;
            
            _tween = LeanTween.scale(popupPanel, Vector3.one * scaleTo, durationInSec)
                .setEase(LeanTweenType.linear)
                .setOnComplete(() =>
                {
                    // The overlay changes only on completion, so a cancelled tween leaves it at
                    // its old scale.
                    overlay.transform.localScale = Vector3.one * scaleTo;
                });
        }

        private void RemoveTween()
        {
            // Cancels only when a tween is held with id above -1.
            if (_tween != null && _tween.id > -1)
            {
                // This cancels the panel tween by its unique id, whichever object it runs on.
                LeanTween.cancel(_tween.uniqueId);
                _tween = null;
            }
        }
        
        public override void Cleanup()
        {
            try
            {
                // Cancels any held tween without the id check; errors are logged and base cleanup
                // still runs.
                if ( _tween != null )
                    LeanTween.cancel(_tween.uniqueId);
            }
            catch ( Exception e )
            {
                VBLog.LogHandledException(new LogException( "[FreeRoundEndFTUEView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
