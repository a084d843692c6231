/*
 * Mediates the path-finder reward dialog: on show it reads the MetaPathFinderRewardVO from the
 * view, fills in the coin text, optionally the photo-frame sprite and a level-complete sound, then
 * shows itself. The view's close button removes the current dialog through DialogManager, and
 * hiding dispatches MetaPathFinderRewardPanelClosed.
 */
using System;
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderRewardMediator: DialogSceneViewMediator
    {
        private MetaPathFinderRewardView _view;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
		
		[Inject]
        private DialogManager dialogManager;

        [Inject]
        public MetaPathFinderRewardView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;    
            }
        }

        [Inject]
        public MetaPathFinderRewardPanelClosed rewardPanelClosed { get; set; }

        [Inject]
        public MetaSagaModel metaSagaModel { get; set; }

        [Inject]
        public MetaSagaAssetReferences assetReferences { get; set; }

        [Inject]
        public VBAudioController vbAudioController { get; set; }

        public override void OnInit()
        {
            base.OnInit();

            view.InitView();
            view.Closed.AddListener(OnClose);
        }

        protected override void OnShow()
        {
            var config = view.vo as MetaPathFinderRewardVO;

            // The content is filled in before base.OnShow runs.
            OnShowRewardPanel(config);

            base.OnShow();
            this.gameObject.SetActive(true);
        }

        private void OnShowRewardPanel(MetaPathFinderRewardVO vo)
        {
            view.SetCoins(String.Format("{0} Coins", Utility.FormatNumber((ulong)vo.coins)));

            if(view.canShowPhotoFrame)
            {
                // While the saga is incomplete the sprite for the previous id is used: vo.id 3
                // picks sprite 2, and sprite 3 once metaSagaModel reports completion.
                var id = vo.id - 1;
                if (metaSagaModel.IsMetaGameComplete)
                    id = vo.id;

                view.SetPhotoFrame(assetReferences.GetNodeCompleteSpriteById(id));
            }

            if(view.canPlayLevelCompleteAudio)
                vbAudioController.PlaySound("SFX_Level_Complete", false);
        }

        private void OnClose()
        {
			dialogManager.RemoveCurrent();
        }

        protected override void OnHide()
        {
            base.OnHide();

            rewardPanelClosed.Dispatch();
        }

        public override void Cleanup()
        {
            try
            {
                view.Closed.RemoveListener(OnClose);

                
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaPathFinderRewardMediator]: Cleanup: Error", e));
            }
        }
	}
}
