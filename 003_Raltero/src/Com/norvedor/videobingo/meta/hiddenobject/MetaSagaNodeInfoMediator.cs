/*
 * Drives the node info panel showing the current node's name, collected and required collectible
 * count, and reward. The panel starts hidden, is shown and refilled when UpdateSagaNodeInfo fires,
 * and is hidden when a spin result arrives after the meta game is complete. Cleanup removes both
 * listeners and always calls the base cleanup.
 */
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaNodeInfoMediator : VBSceneMediator
    {
        #region Public Members
        [Inject]
        public MetaSagaNodeInfoView view { get { return _view; }
            set { _view = value;
                base.view = _view; } }

        [Inject]
        public MetaSagaModel sagaModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public INodeProgressionModel progressionModel { get; set; }

        [Inject]
        public UpdateSagaNodeInfo updateSagaNodeInfo { get; set; }

        [Inject]
        public ProcessMetaSagaSpinResult processResult { get; set; }
        #endregion

        #region Private Members
        private MetaSagaNodeInfoView _view;
        #endregion

        public override void OnInit()
        {
            base.OnInit();

            view.InitView();
            view.ShowNodeInfo(false);

            updateSagaNodeInfo.AddListener(UpdateNodeInfo);
            processResult.AddListener(ProcessSagaSpinResult);
        }

        private void ProcessSagaSpinResult()
        {
            // Hidden once the meta game is complete, shown otherwise.
            view.ShowNodeInfo(!sagaModel.IsMetaGameComplete);
        }

        private void UpdateNodeInfo()
        {
            view.ShowNodeInfo(true);

            int currentLevel = progressionModel.CurrentNode;

            int reqCollecibleCount = sagaModel.GetCollectiblesRequiredForLevel(currentLevel);
            int collectedCount = GetSubNodeCollectibleCount();

            string nodeName = string.Empty;

            // The shown count never exceeds the requirement: 12 collected of 10 shows 10/10.
            if (collectedCount >= reqCollecibleCount) collectedCount = reqCollecibleCount;

            string rewardAmount;

            // In accumulated mode, the reward is GetLevelAwards plus GetAwardForLevel, both for
            // the total level count, and the node name stays empty.
            if (view.canShowAccumulatedReward)
            {
                rewardAmount = Utility.FormatNumber((ulong)sagaModel.GetLevelAwards(sagaModel.GetTotalLevelCount()) + (ulong)sagaModel.GetAwardForLevel(sagaModel.GetTotalLevelCount()));
            }
            else
            {
                rewardAmount = Utility.FormatNumber((ulong)sagaModel.GetAwardForLevel(currentLevel));
                nodeName = sagaModel.GetNodeName(currentLevel);
            }
                
            view.SetNodeInfo(nodeName, string.Format("{0}/{1}", collectedCount, reqCollecibleCount), rewardAmount);
        }

        /// <summary>
        /// Adds the collectiblesRequired of every non-locked sub-node from the current sub-level id
        /// down to 1 to the collectible count. With id 3, sub-node 3 locked, requirements 4, 6 and
        /// 8, and a count of 2, the result is 2 + 6 + 4 = 12.
        /// </summary>
        public int GetSubNodeCollectibleCount()
        {
            int collectableCount = collectionsModel.GetCollectiblesCount();

            for (int i = sagaModel.currentSubLevel.id; i > 0; i--)
            {
                if (progressionModel.GetSubNodeStatus(i) != ENUM_NODE_PROGRESSION_STATUS.LOCKED)
                {
                    // Sub-node ids are 1-based and the list is 0-based, so id i reads index i - 1.
                    collectableCount += sagaModel.GetLevelInfo(sagaModel.CurrentLevel).subNodes[i - 1].collectiblesRequired;
                }
            }

            return collectableCount;
        }

        public override void Cleanup()
        {
            try
            {
                updateSagaNodeInfo.RemoveListener(UpdateNodeInfo);
                processResult.RemoveListener(ProcessSagaSpinResult);
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[MetaSagaNodeInfoMediator]: Cleanup: Error", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
