/*
 * Handles a dice board spin response on top of the shared meta game spin result command. It copies
 * the result into MetaDiceBoardModel and sets the completion flag on both models. It then either
 * reloads the per-level board tallies from the save data or, when isAckCall is set, records only
 * the start position from the result. Next it retains itself and runs ProcessMetagame, or, for a
 * user new to the meta game, first waits for the FTUE popup to close. ProcessMetagame dispatches
 * the level status and, one second later, the result processing signal, then releases the command.
 */
using UnityEngine;

using com.norvedor.videobingo.rituals;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardSpinResultCommand :
        MetaGameSpinResultCommand
    {
        [Inject]
        public NodeStatus nodeStatus { get; set; }
        [Inject]
        public MetaDiceBoardModel diceBoardModel { get; set; }
        [Inject]
        public ProcessDiceBoardSpinResult processResult { get; set; }
        [Inject]
        public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }
        [Inject]
        public IMetaGameModel metagameModel { get; set; }

        public override void Execute()
        {
            base.Execute();

            try
            {
                // If resultVO is not a dice board result, the cast yields null. The member access
                // that follows then throws, and the catch below logs the error.
                var result = resultVO as MetaDiceBoardSpinResultVO;
                
                VBLog.LeaveBreadcrumb($"[{nameof(MetaDiceBoardSpinResultCommand)}]: spinResultVO: " + JsonConvert.SerializeObject(resultVO));
                Debug.LogError($"{nameof(MetaDiceBoardSpinResultCommand)} : RESPONSE \n" + JsonConvert.SerializeObject(result));
                
                diceBoardModel.resultVO          = result;
                diceBoardModel.currentLevel      = result.GetCurrentLevel();
                diceBoardModel.isMetaGameComplete = result.metaGameWins.metaGameCompletionTriggered;
                // The same completion flag goes to the shared meta game model, but only when that
                // injected model is present.
                if (metagameModel != null)
                {
                    metagameModel.isMetaGameComplete = result.metaGameWins.metaGameCompletionTriggered;
                }

                var miniGameSpinParams = result.newSessionState.GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>() as MetaDiceBoardMiniGameSpinParams;
                
                diceBoardModel.BoardId = diceBoardModel.GetCurrentBoardId();
                diceBoardModel.saveData = miniGameSpinParams.saveData;
                
                // On the normal path the per-level tallies come from the save data and the board
                // is rebuilt through UpdateBoardData. On an ack call the tallies keep their
                // previous values, and only the current level's start position is taken from the
                // result.
                if (!diceBoardModel.isAckCall)
                {
                    diceBoardModel.diceTapsPerLevel   = miniGameSpinParams.saveData.diceTapsPerLevel;
                    diceBoardModel.positionsMovedPerLevel = miniGameSpinParams.saveData.positionsMovedPerLevel;
                    diceBoardModel.boardCoinsWonPerLevel  = miniGameSpinParams.saveData.boardCoinsWonPerLevel;
                    diceBoardModel.candysWonPerLevel      = miniGameSpinParams.saveData.candysWonPerLevel;
                    diceBoardModel.UpdateBoardData();
                }
                else
                {
                    diceBoardModel.startPositionFromACK = result.metaGameWins.currentLevelState.startPosition;
                }
                
                Debug.LogError($"{nameof(MetaDiceBoardSpinResultCommand)} :   DiceBoardModel = \n" + JsonConvert.SerializeObject(diceBoardModel));
                
                // A new user sees the FTUE popup first. Retaining the command keeps it alive until
                // the popup-closed listener calls ProcessMetagame.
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
                // Any failure above, such as a null cast or missing spin params, is logged as
                // handled and not rethrown. If it happens before Retain, the command is not held.
                VBLog.LogHandledException(new LogException($" [{nameof(MetaDiceBoardSpinResultCommand)}]: DispatchResult: Error: ", e));
            }
        }

        private void OnMetaFTUEPopupClosed()
        {
            Retain();
            // The listener removes itself, so a later popup close does not process this result a
            // second time.
            onFTUEPopupClosed.RemoveListener(OnMetaFTUEPopupClosed);
            ProcessMetagame();
        }
        private void ProcessMetagame()
        {
            // The params are read again from the stored resultVO, so this also works when called
            // later from the popup callback.
            var miniGameSpinParams = diceBoardModel.resultVO.newSessionState.GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>() as MetaDiceBoardMiniGameSpinParams;

            // levelStatus may be missing. In that case the node status signal is skipped, but the
            // result is still processed.
            if (miniGameSpinParams != null && miniGameSpinParams.levelStatus != null)
            {
                nodeStatus.Dispatch(miniGameSpinParams.levelStatus, false);
            }

            // After a one-second delay the result processing signal fires and the command is
            // released.
            LeanTween.delayedCall(1f, () =>
            {
                processResult.Dispatch();
                Release();
            });
        }
    }
}
