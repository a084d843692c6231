/*
 * Reward dialog view holding the coin text and photo-frame image, which the mediator fills through
 * SetCoins and SetPhotoFrame. CloseClick raises Closed, which the mediator answers by removing the
 * dialog, and InitView, Show and OnShow each force the object active.
 */
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderRewardView: DialogSceneView
    {
		public Text TxtCoins;
        public Image photoFrame;

        public bool canShowPhotoFrame;
        public bool canPlayLevelCompleteAudio;

		public Signal Closed = new Signal();

        public override bool InitView()
        {
            base.InitView();

            gameObject.SetActive(true);

            return true;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            
            Closed = null;
        }

		/// <summary>
		/// Closed is set to null in Cleanup, so this only dispatches before cleanup.
		/// </summary>
		public void CloseClick()
        {
            Closed.Dispatch();
        }

        internal void SetCoins(string str)
        {
            TxtCoins.text = str;
        }

        internal void SetPhotoFrame(Sprite sprite)
        {
            photoFrame.sprite = sprite;
        }

        public override void Show()
        {
            base.Show();
            gameObject.SetActive(true);
        }

        public override void OnShow()
        {
            base.OnShow();
            gameObject.SetActive(true);
        }
    }
}
