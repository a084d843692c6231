/*
 * Connects one path-finder node view to the rest of the game: it hands the view its models and
 * services, which the view reads through plain fields, and relays the view's signals. The view's
 * level-complete signal is forwarded one second later as MetaPathFinderLevelCompleteSignal
 * carrying the node id, and its NPC signal goes straight on to PlayNPCAnimationSignal.
 */
using System;
using UnityEngine;
using Zenject;
namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderNodeMediator : NodeSceneViewMediator
    {
        private MetaPathFinderNodeView _view;

        [Inject]
        VBAudioController vbAudioController;

        [Inject]
        public MetaPathFinderNodeView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public INodeProgressionModel progressionModel { get; set; }

        [Inject]
        public MetaPathFinderLevelCompleteSignal levelCompleteSignal { get; set; }

        [Inject]
        public MetaPathFinderAssets assetManager { get; set; }

        [Inject]
        public MetaPathFinderModel pathFinderModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public PlayNPCAnimationSignal npcSkeletonAnimation { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit()
        {
            base.OnInit();

            // InitView caches the fill image first; the models and services have to be assigned
            // before any status update reads them.
            view.InitView();
            view.vbAudioController = vbAudioController;
            view.progressionModel = progressionModel;

			view.assetManager = assetManager;
			view.pathFinderModel = pathFinderModel;
			view.collectionsModel = collectionsModel;
            view.metaGameObjectRefs = metaGameObjectRefs;

            view.levelCompleteSignal.AddListener(NotifyLevelComplete);
            view.playNPCAnimation.AddListener(PlayNPCAnimation);
        }

        public override void Cleanup()
        {
            try
            {
                // base.Cleanup sits inside the try, so it is skipped if removing a listener
                // throws; the error is logged.
                view.levelCompleteSignal.RemoveListener(NotifyLevelComplete);
                view.playNPCAnimation.RemoveListener(PlayNPCAnimation);

                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaPathFinderNodeMediator]: Cleanup: Error", e));
            }
        }

        private void PlayNPCAnimation()
        {
            if (npcSkeletonAnimation != null)
                npcSkeletonAnimation.Dispatch();
        }

        private void NotifyLevelComplete()
        {
            // view.nodeID is read when the delayed call fires, one second after the view's signal.
            LeanTween.delayedCall(1f, () =>
            {
                levelCompleteSignal.Dispatch(view.nodeID);
            });
        }
    }
}
