/*
 * Wraps the child Image named "progressbar" as a fill bar whose amount the mediator sets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class MetagameBtnView : VBSceneView
    {
        private Image _metagameProgressBar;
        public override bool InitView()
        {
            // transform.Find returns null when the child is missing, so InitView throws without
            // it.
            _metagameProgressBar = transform.Find("progressbar").gameObject.GetComponent<Image>();
            SetProgress(0.5f);

            return base.InitView();
        }

        internal void SetProgress(float val)
        {
            _metagameProgressBar.fillAmount = val;
        }

        public override void Cleanup()
        {
            try
            {
                // Destroys only the Image component, leaving its GameObject in place.
                Destroy(_metagameProgressBar);
                base.Cleanup();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetagameBtnView]: Cleanup: Error", e));
            }
        }
    }
}
