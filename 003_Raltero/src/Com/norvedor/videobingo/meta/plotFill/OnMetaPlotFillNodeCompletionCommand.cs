/*
 * Sends a plot-fill node-completion request and applies the reply. Execute disables the back and
 * help buttons and UI interaction. It then builds a fresh game root whose spin params and save
 * data record whether this is a tap (sow) or a click. It calls the matching ProcessNodeComplete
 * overload and retains the command. OnCallbackPvt receives the reply and hands it to the inherited
 * OnCallback, flagging a null result as an exception. DispatchResult waits for the end of the
 * frame, resets the node counters, stores the token balance, dispatches the result and re-enables
 * the UI. Release in its finally block ends the lifetime started by Retain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Linq;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class OnMetaPlotFillNodeCompletionCommand : OnMetaProgressNodeComplete
    {
        /// <summary>
        /// Assigned in Execute by casting metaGameModel with as. DispatchResult reads it, so it is
        /// null if the model is not a MetaPlotFillModel.
        /// </summary>
        private MetaPlotFillModel plotFillModel;

        [Inject] public bool isTapCall { get; set; }
        [Inject] public INodeProgressionModel progressionModel { get; set; }
        [Inject] public VbSendAnalytics vbSendAnalytics { get; set; }

        public override void Execute()
        {
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            enableUIInteraction.Dispatch(false);

            var gameRoot = new MetaPlotFillMiniGameRoot();
            gameRoot.rootObject = new MetaPlotFillSessionState();
            plotFillModel = metaGameModel as MetaPlotFillModel;

            var gameSpinParams = gameRoot.rootObject.GetMiniGameSpinParams<MetaPlotFillMiniGameSpinParams>() as MetaPlotFillMiniGameSpinParams;
            // Only a tap forces currentNodeComplete to false; a click leaves the value the params
            // already hold.
            if (isTapCall)
            {
                gameSpinParams.currentNodeComplete = false;
            }

            gameSpinParams.isSow = isTapCall;
            gameSpinParams.doSaveData = true;

            if (gameSpinParams.saveData == null)
            {
                gameSpinParams.saveData = new MetaPlotFillSaveData();
            }

            gameSpinParams.saveData.isTap = isTapCall;
            gameSpinParams.saveData.levelId = plotFillModel.currentLevel;
            // Bucket data may be updated only for clicks, never after a tap.
            plotFillModel.canUpdateBucketData = !isTapCall;

            // saveData.isTap was just set to isTapCall, so the milestone signal fires only on the
            // click path.
            if (!gameSpinParams.saveData.isTap)
            {
                checkMileStoneCompleteSignal.Dispatch(false);
            }

            if (isTapCall)
            {
                // The tap overload passes no E_MetaGameOptions, and its last argument is false on
                // this path.
                ProcessNodeComplete<MetaPlotFillMiniGameRoot, MetaPlotFillSpinResultVO, MetaPlotFillMiniGameSpinParams>
                (gameRoot, OnCallbackPvt, !isTapCall);

                // The root is serialized after the call returns, so the log shows it as it stands
                // at that point.
                Debug.LogError("OnMetaPlotFillNodeCompletionCommand  :: SAVE  :: (request): \n" + JsonConvert.SerializeObject(gameRoot));
            }
            else
            {
                ProcessNodeComplete<MetaPlotFillMiniGameRoot, MetaPlotFillSpinResultVO, MetaPlotFillMiniGameSpinParams>(gameRoot,
                    E_MetaGameOptions.Click, OnCallbackPvt, !isTapCall);

                Debug.LogError("OnMetaPlotFillNodeCompletionCommand  :: CLICK  :: (request): \n" + JsonConvert.SerializeObject(gameRoot));
            }

            // Keeps the command alive past Execute until DispatchResult calls Release.
            Retain();
        }

        void OnCallbackPvt(MetaPlotFillSpinResultVO result)
        {
            try
            {
                if (result != null)
                {
                    VBLog.LeaveBreadcrumb("[OnMetaPlotFillNodeCompletionCommand]: OnCallbackPvt: Result: " + JsonConvert.SerializeObject(result));
                }
                else
                {
                    VBLog.LeaveBreadcrumb("[OnMetaPlotFillNodeCompletionCommand]: OnCallbackPvt: HasException");
                }

                // A null result goes on as hasException = true. Any exception thrown from here is
                // logged and not rethrown.
                OnCallback(result, result == null, false);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[OnMetaPlotFillNodeCompletionCommand]: OnCallbackPvt: Error : ", e));
            }
        }

        protected override IEnumerator DispatchResult(IMetaSpinResultVO result, bool hasException, bool checkForIntroMilestone = true)
        {
            // The result is applied only after the current frame finishes rendering.
            yield return new WaitForEndOfFrame();

            try
            {
                if (!hasException)
                {
                    VBLog.LeaveBreadcrumb("[OnMetaPlotFillNodeCompletionCommand]: DispatchResult");

                    // Counters are zeroed before the result is dispatched, so listeners start from
                    // fresh per-node values. maxRequired becomes 0 when the result's level has no
                    // config entry.
                    metaGameModel.ResetOnNodeComplete();
                    plotFillModel.awardTokenBalance = result.GetTokenBalance();
                    onMetaSpinResult.Dispatch(result);
                    collectionsModel.maxRequired = metaGameModel.GetCollectiblesRequiredForLevel(result.GetCurrentLevel());
                }
                else
                {
                    VBLog.LogHandledException(new Exception("[OnMetaPlotFillNodeCompletionCommand]: DispatchResult: HasException"));
                }

                // Runs on both the success path and the exception path. If an earlier line throws,
                // these lines are skipped, but Release in finally still runs.
                metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
                enableUIInteraction.Dispatch(true);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[OnMetaPlotFillNodeCompletionCommand]: DispatchResult: Error: ", e));
            }
            finally
            {
                Release();
            }
        }
    }
}
