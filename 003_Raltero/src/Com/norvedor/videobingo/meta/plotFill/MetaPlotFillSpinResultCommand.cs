/*
 * Applies a plot-fill spin result to the plot-fill model after the base spin-result handling runs.
 * It copies the level, the completion flag, the per-level plot count and rewards, and the save
 * data from the result into the model, then refreshes level data and, when allowed, bucket data.
 * The command retains itself so it outlives Execute. For a player new to the meta game it waits
 * for the FTUE popup-closed signal; otherwise it continues at once. ProcessMetagame dispatches the
 * node status, then on a zero-delay LeanTween call dispatches ProcessPlotFillSpinResult and
 * releases the command.
 */
using com.first.common;
using Com.Rank.RALTERO.NetworkLog;
using Newtonsoft.Json;
using SRF;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillSpinResultCommand : MetaGameSpinResultCommand
    {
        [Inject] public NodeStatus nodeStatus { get; set; }
        [Inject] public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }

        [Inject] public IMetaGameModel metagameModel { get; set; }

        [Inject] public MetaPlotFillModel plotFillModel { get; set; }
        [Inject] public ProcessPlotFillSpinResult processResult { get; set; }

        public override void Execute()
        {
            base.Execute();
            try
            {
                // resultVO is set by the base command. A result of another type gives null here,
                // which makes the reads below throw into the catch block.
                MetaPlotFillSpinResultVO plotFillSpinResultVO = this.resultVO as MetaPlotFillSpinResultVO;
                
                VBLog.LeaveBreadcrumb("[MetaPlotFillSpinResultCommand]: spinResultVO: " +  JsonConvert.SerializeObject(this.resultVO));
                Debug.LogError("MetaPlotFillSpinResultCommand : RESPONSE \n" + JsonConvert.SerializeObject(plotFillSpinResultVO));
                
                plotFillModel.resultVO = plotFillSpinResultVO;
                plotFillModel.currentLevel = plotFillSpinResultVO.GetCurrentLevel();
                
                plotFillModel.isMetaGameComplete =  plotFillSpinResultVO.metaGameWins.metaGameCompletionTriggered;
                
                plotFillModel.currentPlotCount = plotFillModel.GetCurrentLevelInfo().plotCount;
                plotFillModel.currentExtraItemReward = plotFillModel.GetCurrentLevelInfo().awardForExtraItems;
                plotFillModel.currentBucketFullReward = plotFillModel.GetCurrentLevelInfo().awardForBucket;
                

                // The shared meta model, when injected, gets the same completion flag, so code
                // reading IMetaGameModel sees it as well.
                if (metagameModel != null)
                {
                    metagameModel.isMetaGameComplete = plotFillSpinResultVO.metaGameWins.metaGameCompletionTriggered;
                }

                MetaPlotFillMiniGameSpinParams spinParams =
                    plotFillSpinResultVO.newSessionState.GetMiniGameSpinParams<MetaPlotFillMiniGameSpinParams>() as
                        MetaPlotFillMiniGameSpinParams;

                plotFillModel.saveData = spinParams.saveData;
                
                // Runs only after saveData and the level fields above are assigned on the model.
                plotFillModel.UpdateLevelData();

                if (plotFillModel.canUpdateBucketData)
                {
                    plotFillModel.InitializeBucketData();
                }

                Debug.LogError("MetaPlotFillSpinResultCommand :   PlotFillModel = \n" + JsonConvert.SerializeObject(plotFillModel));
                
                // For a new player, the work waits until the FTUE popup closes, and
                // OnMetaFTUEPopupClosed continues it. Otherwise it runs straight away.
                if (playerModel.IsUserNewToMetagame)
                {
                    onFTUEPopupClosed.AddListener(OnMetaFTUEPopupClosed);
                    Retain();
                }
                else
                {
                    Retain();
                    ProcessMetagame();
                }
            }
            catch (System.Exception e)
            {
                // Any exception above is logged as a handled exception and not rethrown, so the
                // processing signal is not dispatched in that case.
                VBLog.LogHandledException(new LogException("[MetaPlotFillSpinResultCommand]: DispatchResult: Error: ",
                    e));
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Runs when the FTUE popup closes. The listener is removed before processing, so a later
        /// close does not run ProcessMetagame again.
        /// </summary>
        private void OnMetaFTUEPopupClosed()
        {
            Retain();
            onFTUEPopupClosed.RemoveListener(OnMetaFTUEPopupClosed);
            ProcessMetagame();
        }

        private void ProcessMetagame()
        {
            MetaPlotFillMiniGameSpinParams spinParams =
                plotFillModel.resultVO.newSessionState.GetMiniGameSpinParams<MetaPlotFillMiniGameSpinParams>() as
                    MetaPlotFillMiniGameSpinParams;

            // The session's spin params are read again from the stored result. Node status is
            // dispatched only when they exist and carry a level status, with false as the second
            // argument.
            if (spinParams != null && spinParams.levelStatus != null)
            {
                nodeStatus.Dispatch(spinParams.levelStatus, false);
            }
            
            // A zero-second delayed call moves the processing signal to a LeanTween update instead
            // of running it inline. Release comes after the dispatch, ending the retained command.
            LeanTween.delayedCall(0, () =>
            {
                Debug.LogWarning(" >>>>>>>>>   diaptch  [ProcessSpinResul]  ");
                processResult.Dispatch();
                Release();
            });
        }
    }
}
