/*
 * Starts the first-time tutorial for the hidden-object minigame when the minigame is opened.
 * OnInit prepares the view, hands it the config model and object refs it needs at the end of the
 * sequence, and subscribes BeginFTUE to the open signal. Cleanup removes the coroutine manager and
 * unsubscribes. The tutorial runs only on level 1 while the node status is UNLOCKED, as a
 * coroutine under this class's own manager name.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectFTUEMediator : VBSceneMediator
    {

        private HiddenObjectFTUEView _view;
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.HiddenObjectFTUEMediator";

        /// <summary>
        /// Hiding the base property with new gives a typed view; the setter also writes base.view
        /// so base-class code works on the same instance.
        /// </summary>
        [Inject]
        public new HiddenObjectFTUEView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        #region Models

        [Inject]
        public MetaHiddenObjectModel model { get; set; }

        [Inject]
        public NodeProgressionModel progressionModel { get; set; }

        [Inject]
        public OpenProgressionMiniGame openMinigame { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }
        #endregion

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.configModel = configModel;
            view.metaGameObjectRefs = metaGameObjectRefs;
            openMinigame.AddListener(BeginFTUE);
        }

        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                openMinigame.RemoveListener(BeginFTUE);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectFTUEMediator]: Cleanup: Error", e));
            }
        }

        private void BeginFTUE()
        {
            // Any other level, or a level-1 node whose status is not UNLOCKED, skips the tutorial
            // entirely.
            if (model.currentLevel == 1)
            {
                if(progressionModel.CurrentNodeStatus != ENUM_NODE_PROGRESSION_STATUS.UNLOCKED)
                {
                    return;
                }
                if (configModel.IsNewToolbarActive)
                {
                    // The help button is hidden while the tutorial plays;
                    // HiddenObjectFTUEView.BeginFTUE turns it back on under the same
                    // IsNewToolbarActive check after its last step.
                    metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(false);
                }
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, view.BeginFTUE());
            }
        }

    }
}
