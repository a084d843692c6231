/*
 * Connects one saga node view to the injected models and global signals. On init it hands the view
 * its audio controller, models, asset references and object refs, then forwards the view's NPC
 * animation, level-complete and interaction signals to the matching global signals. When the view
 * uses Spine progress animation it also listens to the shared main-node animation signal, raised
 * by sub-node mediators, and passes it on only for the current node. Cleanup detaches these
 * listeners before the base cleanup.
 */
using System;
using UnityEngine;
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaNodeMediator : NodeSceneViewMediator
    {
        [Inject] private VBAudioController vbAudioController;

        private MetaSagaNodeView _view;
        [Inject]
        public MetaSagaNodeView view
        {
            get { return _view; }
            // Also assigns the base mediator's view, so base code works on the same instance.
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
        public PlaySagaNPCAnimationSignal playNPCAnimationSignal { get; set; }

        [Inject]
        public ShowSagaMainNodeAnimSignal showSagaMainNodeAnimSignal { get; set; }

        [Inject]
        public MetaSagaTLCCompleteSignal metaSagaTLCCompleteSignal { get; set; }

        [Inject]
        public SagaLevelCompletionSignal metaNodeCompleteSignal { get; set; }

        [Inject]
        public EnableUIInteraction enableUIInteraction { get; set; }

        [Inject]
        public MetaSagaAssetReferences assetReferences { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit()
        {
            base.OnInit();

            view.InitView();

            view.vbAudioController = vbAudioController;
            view.progressionModel = progressionModel;
            view.sagaModel = sagaModel;
            view.assetReferences = assetReferences;

            view.playNPCAnimSignal.AddListener(PlayNPCAnimation);
            view.levelCompleteSignal.AddListener(NotifyLevelComplete);
            view.enableInteractionSignal.AddListener(OnEnableInteractionSignal);
            view.metaGameObjectRefs = metaGameObjectRefs;
            // Subscribing only in Spine mode keeps image-based nodes from reacting to sub-node
            // animation requests.
            if (view.UseSpineAnimProgressState)
            {
                showSagaMainNodeAnimSignal.AddListener(ShowMainNodeAnim);
            }
        }

        private void PlayNPCAnimation(E_NPC_AnimState state)
        {
            if (playNPCAnimationSignal != null)
            {
                playNPCAnimationSignal.Dispatch(state);
            }
        }

        private void NotifyLevelComplete()
        {
            // Runs 0.7 seconds after the view reports completion: raises the top-level completion
            // signal, then level completion with true to mark a whole node rather than a
            // sub-level, and resets the model's completed sub-node ID to 0 for the next node.
            Action nodeCompleteAction = delegate {

                metaSagaTLCCompleteSignal.Dispatch();
                metaNodeCompleteSignal.Dispatch(true);
                sagaModel.subNodeCompleteID = 0;

            };
            LeanTween.delayedCall(0.7f, nodeCompleteAction);
        }

        private void OnEnableInteractionSignal(bool enable)
        {
            enableUIInteraction.Dispatch(enable);
        }

        private void ShowMainNodeAnim(ENUM_NODE_PROGRESSION_STATUS status)
        {
            if (view.UseSpineAnimProgressState)
            {
                // Every node mediator receives the shared signal, so only the node matching the
                // progression model's current node plays it, with the model's
                // SubNodeCompleteForNodeAnim value as the animation ID.
                if (view.nodeID == progressionModel.CurrentNode)
                {
                    view.ShowMainNodeAnim(status, sagaModel.SubNodeCompleteForNodeAnim);
                }
            }
        }

        public override void Cleanup()
        {
            // Any exception while detaching is logged, and the finally block still runs the base
            // cleanup.
            try
            {
                view.playNPCAnimSignal.RemoveListener(PlayNPCAnimation);
                view.levelCompleteSignal.RemoveListener(NotifyLevelComplete);
                view.enableInteractionSignal.RemoveListener(OnEnableInteractionSignal);
                showSagaMainNodeAnimSignal.RemoveListener(ShowMainNodeAnim);
            }
            catch (Exception innerException)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaNodeMediator]: Cleanup: Error", innerException));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
