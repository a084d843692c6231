/*
 * Mediates the meta progression map. It reacts to chosen decorative options, to spin results and
 * to requests to open the options dialog, and it shows a status tooltip over each clicked node. A
 * spin result reapplies every selected option in the hidden-object model to its level's node. A
 * received option plays that node's completion effect and enables the help button. The tooltip
 * text depends on the node's progression status and on how many collectibles the level still
 * needs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaProgressionMapMediator : ProgressionMapSceneViewMediator
    {
        private MetaProgressionMapView _view;

        [Inject]
        public MetaProgressionMapView view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
                base.view = this._view;
            }
        }

        [Inject]
        public OnSelectDecorativeOption onSelectOption { get; set; }

        [Inject]
        public ProcessMetaSpinResult processResult { get; set; }

        [Inject]
        public MetaHiddenObjectModel hiddenObjectModel { get; set; }

        [Inject]
        public ShowDialogSignal showDialogSignal { get; set; }

        [Inject]
        public ShowDecorativeOptionsDialog showDecorativeOptionsDialog { get; set; }

        [Inject]
        public INodeProgressionModel nodeProgressionModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit()
        {
            base.OnInit();

            // The shared status message starts hidden; ShowStatusMessage moves and scales it onto
            // a node but does not activate it.
            view.referenceCache.statusMessage.gameObject.SetActive(false);

            // The view needs this signal before it can open the decorative options dialog.
            view.showDialogSignal = showDialogSignal;
            onSelectOption.AddListener(OnLevelOptionReceived);
            processResult.AddListener(ProcessSpinResult);
            showDecorativeOptionsDialog.AddListener(ShowDecorativeOptions);

        }

        /// <summary>
        /// Each key is a level id and each value the selected option. The node ignores 0, uses
        /// option1 for 1, and uses option2 for any other value.
        /// </summary>
        private void ProcessSpinResult()
        {
            //Loop selected options. Refresh Node Options
            foreach (KeyValuePair<int, int> vo in hiddenObjectModel.selectedDecorativeOptions)
            {
                // The as-cast yields null if the node for that level is not a
                // MetaProgressionNodeView.
                MetaProgressionNodeView node = view.GetNodeForLevel(vo.Key) as MetaProgressionNodeView;
                node.SetOption(vo.Value);
            }

        }

        private void OnLevelOptionReceived(OptionsVO vo)
        {
            MetaProgressionNodeView node = view.GetNodeForLevel(vo.levelId) as MetaProgressionNodeView;
            node.PlayCompletionFx(vo.selectedOption);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;

        }

        private void ShowDecorativeOptions()
        {
            view.ShowDecorativeOptionsDialog();
        }

        public override void OnClickNode(NodeSceneView nodeView)
        {
            base.OnClickNode(nodeView);
            ShowStatusMessage(nodeView);
        }

        /// <summary>
        /// The single shared status message is reparented onto the clicked node and placed at that
        /// node's statusPos, so only one node carries it at a time. Its scale is reset to one after
        /// reparenting so it does not take on the new parent's scale.
        /// </summary>
        public void ShowStatusMessage(NodeSceneView nodeView)
        {
            view.referenceCache.statusMessage.transform.SetParent(nodeView.transform);
            view.referenceCache.statusMessage.transform.localPosition = nodeView.statusPos.localPosition;
            view.referenceCache.statusMessage.transform.localScale = Vector3.one;
            SetNodeTooltip(nodeView);

        }

        private void SetNodeTooltip(NodeSceneView nodeView)
        {
            string text = "";
            int requiredCount = hiddenObjectModel.GetCollectiblesRequiredForLevel(nodeView.nodeID);
            int playerCount = 0;

            // playerCount is the number of collectibles still missing, and it never goes below
            // zero. With 10 required and 4 held it is 6; with 10 held it is 0; with 12 held the
            // branch is skipped and it stays 0.
            if (collectionsModel.GetCollectiblesCount() <= requiredCount)
            {
                playerCount = requiredCount - collectionsModel.GetCollectiblesCount();
            }

            // A locked node shows the remaining count only when it is the model's current node and
            // otherwise prompts for more Pearls. A completed node shows the location and room
            // names on two lines. Any status not listed leaves the text empty.
            switch (nodeProgressionModel.GetNodeStatus(nodeView.nodeID))
            {
                case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
                    if(nodeProgressionModel.CurrentNode == nodeView.nodeID)
                    {
                        text = string.Format("{0} Pearls left", playerCount);
                    }
                    else
                    {
                        text = "Collect more Pearls to unlock!";
                    }
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
                case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
                    text = string.Format("{0} Pearls left", playerCount);
                    break;

                case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
                    text = string.Format("{0} from\n{1}", hiddenObjectModel.GetLocationName(nodeView.nodeID), hiddenObjectModel.GetRoomName(nodeView.nodeID));
                    break;
            }

            view.referenceCache.statusMessage.SetStatusText(text);
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();

                onSelectOption.RemoveListener(OnLevelOptionReceived);
                processResult.RemoveListener(ProcessSpinResult);
                showDecorativeOptionsDialog.RemoveListener(ShowDecorativeOptions);

                processResult.RemoveListener(ProcessSpinResult);
                
                // After the listeners are detached, a garbage collection is forced and unused
                // assets are unloaded. Any exception is logged and not rethrown.
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaProgressionMapMediator]: Cleanup: Error", e));
            }
        }
    }
}
