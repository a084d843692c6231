/*
 * Connects one saga sub-node view to the injected models, including the collections model, and
 * forwards its signals. Interaction requests go to EnableUIInteraction, sub-level completion to
 * SagaLevelCompletionSignal, NPC animation requests to the NPC signal, and main-node animation
 * requests to ShowSagaMainNodeAnimSignal. MetaSagaNodeMediator relays those animation requests to
 * the current node's view in Spine mode. Cleanup detaches the four listeners before the base
 * cleanup.
 */
using System;
using UnityEngine;
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaSubNodeMediator : NodeSceneViewMediator
    {
        [Inject]
        private VBAudioController vbAudioController;

        private MetaSagaSubNodeView _view;

        [Inject]
        public MetaSagaSubNodeView view
        {
            get { return _view; }
            // Keeps the base mediator's view pointing at the same instance.
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        [Inject]
        public MetaSagaModel sagaModel { get; set; }

        [Inject]
        public INodeProgressionModel progressionModel { get; set; }

        [Inject]
        public CollectionsModel collectionModel { get; set; }

        [Inject]
        public SagaLevelCompletionSignal metaNodeCompleteSignal { get; set; }

        [Inject]
        public EnableUIInteraction enableUIInteraction { get; set; }

        [Inject]
        public MetaSagaAssetReferences assetReferences { get; set; }

        [Inject]
        public PlaySagaNPCAnimationSignal playNPCAnimationSignal { get; set; }

        [Inject]
        public ShowSagaMainNodeAnimSignal showSagaMainNodeAnimSignal { get; set; }
        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.vbAudioController = vbAudioController;
            view.sagaModel = sagaModel;
            view.progressionModel = progressionModel;
            view.collectionModel = collectionModel;
            view.assetReferences = assetReferences;
            view.metaGameObjectRefs = metaGameObjectRefs;
            view.playNPCAnimSignal.AddListener(PlayNPCAnimation);
            view.showMainNodeAnimSignal.AddListener(ShowMainNodeAnim);
            view.enableInteractionSignal.AddListener(OnEnableInteractionSignal);
            view.subLevelCompleteSignal.AddListener(NotifyLevelComplete);
        }

        private void OnEnableInteractionSignal(bool enable)
        {
            enableUIInteraction.Dispatch(enable);
        }

        private void NotifyLevelComplete()
        {
            // Passes false to mark a sub-level completion, unlike the node mediator's true for a
            // whole node, and fires at once rather than after a delay.
            metaNodeCompleteSignal.Dispatch(false);
        }

        private void PlayNPCAnimation(E_NPC_AnimState state)
        {
            if (playNPCAnimationSignal != null)
            {
                playNPCAnimationSignal.Dispatch(state);
            }
        }

        private void ShowMainNodeAnim(ENUM_NODE_PROGRESSION_STATUS status)
        {
            // Dispatch is skipped if the signal was not injected.
            if (showSagaMainNodeAnimSignal != null)
            {
                // Every MetaSagaNodeMediator listening in Spine mode gets this status, and only
                // the current node acts on it.
                showSagaMainNodeAnimSignal.Dispatch(status);
            }
        }

        public override void Cleanup()
        {
            // A failed removal is logged, and the finally block still runs the base cleanup.
            try
            {
                view.enableInteractionSignal.RemoveListener(OnEnableInteractionSignal);
                view.subLevelCompleteSignal.RemoveListener(NotifyLevelComplete);
                view.playNPCAnimSignal.RemoveListener(PlayNPCAnimation);
                view.showMainNodeAnimSignal.RemoveListener(ShowMainNodeAnim);
            }
            catch (Exception innerException)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaSubNodeMediator]: Cleanup: Error", innerException));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
