/*
 * Applies a server spin result to MetagameZombieModel, then dispatches ShowZombieLevel. Execute
 * stores the result and the completion flag. CheckSaveData rebuilds the current wave, kill counts,
 * streaks and remaining zombies from the result, and it runs only while the metagame is
 * incomplete. Saved on-stage zombies are restored and subtracted from the remaining counts before
 * the queue is built, so no zombie is both on stage and queued. Any exception is logged and
 * swallowed, and the signal is then skipped.
 */
using System.Collections.Generic;
using FrameLib; //for Logger
using Newtonsoft.Json;
using UnityEngine;
using static TouchKit;
using Zenject;
using FrameLib.Utilities;

using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter {

    public class MetagameZombieSpinResultCommand : MetaGameSpinResultCommand
    {

        [Inject]
        public ShowZombieLevel showZombieLevel { get; set; }

        [Inject]
        public MetagameZombieModel metaModel { get; set; }

        [Inject] 
	    public VbSendAnalytics sendAnalytics{ get; set; }

        public override void Execute()
        {
            base.Execute();
            try{
                // The as cast yields null for any other result type, and the next line then throws
                // into the catch below.
                MetagameZombieSpinResultVO zombieResult = resultVO as MetagameZombieSpinResultVO;
                metaModel.resultVO = zombieResult;
                metaModel.isMetaGameComplete = zombieResult.IsTLCCompleted();

                VBLog.LeaveBreadcrumb("[MetagameZombieSpinResultCommand]: spinResultVO: " + JsonConvert.SerializeObject(resultVO));
                Debug.LogWarning("SpinResultcommand ....  isMetaGameComplete = " + metaModel.isMetaGameComplete + 
                    ",  level = " + zombieResult.metaGameWins.remainingEnemies.levelId);

                if (!metaModel.isMetaGameComplete)
                    ProcessData();

                // Dispatched even when the metagame is complete; in that case the model keeps its
                // earlier wave data.
                showZombieLevel.Dispatch();
            }catch(System.Exception e){
                VBLog.LogHandledException(new LogException("[MetagameZombieSpinResultCommand]: DispatchResult: Error: ", e));
            }
        }

        private void ProcessData()
        {
            CheckSaveData();
            string dataJson = JsonConvert.SerializeObject (metaModel);
            Debug.LogWarning("MetagameZombieSpinResultCommand  (MetagameZombieModel) :\n" + dataJson);
        }

        private void CheckSaveData()
        {
            // levelId is 1-based: a levelId of 3 selects waveInfo[2].
            int levelId = metaModel.resultVO.metaGameWins.remainingEnemies.levelId;
            metaModel.currentWave = metaModel.zombieGameConfig.gamePlay.waveInfo[levelId - 1];
            metaModel.currentLevel = metaModel.currentWave.id;

            //reset local variables
            metaModel.zombiesKilled.Clear ();
            // Kill totals come from the server's progress figures, while the per-type kill map and
            // the token total restart at zero.
            metaModel.totalZombiesKilled = metaModel.resultVO.metaGameWins.totalProgress.completed;
            metaModel.zombiesKilledInWave = metaModel.resultVO.metaGameWins.levelProgress.completed;
            metaModel.tokenAwarded = 0;
            metaModel.streakCount.Clear ();
            metaModel.currentStreakCount = metaModel.resultVO.metaGameWins.currentStreakCount;
            
            // The largest streak is the last killStreaks entry's killCount; with no entries,
            // maxKillStreakCount keeps its previous value.
            if(metaModel.zombieGameConfig.gamePlay.killStreaks.Count > 0)
                metaModel.maxKillStreakCount = metaModel.zombieGameConfig.gamePlay.killStreaks[metaModel.zombieGameConfig.gamePlay.killStreaks.Count - 1].killCount;

            metaModel.zombiesRemaining.Clear();
            if (metaModel.resultVO.metaGameWins != null) {
                foreach (EnemyStatus enemy in metaModel.resultVO.metaGameWins.remainingEnemies.levelEnemies) {

                    // When an enemy id repeats, the later count overwrites the earlier one rather
                    // than adding to it.
                    if (!metaModel.zombiesRemaining.ContainsKey ((ZombieType)enemy.enemyID)) {
                        metaModel.zombiesRemaining.Add ((ZombieType)enemy.enemyID, enemy.count);
                    }
                    metaModel.zombiesRemaining[(ZombieType)enemy.enemyID] = enemy.count;
                }
            }

            metaModel.selfDestructZombieCount = metaModel.resultVO.metaGameWins.clientData.selfDestructZombies;

            // With saved on-stage zombies, the stage is restored before the queue is built.
            // Otherwise the stage is emptied and a Stage analytics event names the wave, for
            // example "Wave_2".
            if(metaModel.resultVO.metaGameWins.clientData.zombiesOnStage != null && metaModel.resultVO.metaGameWins.clientData.zombiesOnStage.Count != 0){
                ProcessOnStageZombieData();
                ProcessInQueueZombieData ();
            }else{
                metaModel.zombiesOnStage.Clear();
                ProcessInQueueZombieData();

                VbAnalyticsVO e = new VbAnalyticsVO (VB_ANALYTICS_EVENTS.Stage, "Wave_" + metaModel.currentWave.id.ToString());
                sendAnalytics.Dispatch (e);
            }
        }

        /// <summary>
        /// Three cases. If the model already holds as many stage zombies as the save, it keeps its
        /// own and subtracts them from the remaining counts. If the model's stage list is empty, it
        /// copies the saved zombies in and subtracts them. Any other mismatch is logged, and the
        /// stage and the counts are left unchanged.
        /// </summary>
        private void ProcessOnStageZombieData()
        {
            if (metaModel.resultVO.metaGameWins.clientData.zombiesOnStage.Count == metaModel.zombiesOnStage.Count) {
                for(int i = 0; i < metaModel.zombiesOnStage.Count; i++){
                    ZombieOnStage zombieOnStage = metaModel.zombiesOnStage [i];
                    UpdateRemainingZombiesForQueue (zombieOnStage.type);
                }
            } else if (metaModel.zombiesOnStage.Count == 0) {
                
                for(int i = 0; i < metaModel.resultVO.metaGameWins.clientData.zombiesOnStage.Count; i++){
                    ZombieOnStage zombieOnStage = metaModel.resultVO.metaGameWins.clientData.zombiesOnStage[i];
                    metaModel.zombiesOnStage.Add(zombieOnStage);
                    UpdateRemainingZombiesForQueue (zombieOnStage.type);
                }

            } else {
                VBLog.LogHandledException(new System.Exception ("Zombie stage count mismatches with save data. zombiesOnStage : "+metaModel.zombiesOnStage.Count +" Saved_onstage : "+metaModel.resultVO.metaGameWins.clientData.zombiesOnStage.Count));
            }
        }

        /// <summary>
        /// Types missing from zombiesRemaining are ignored, so only types the result listed are
        /// reduced.
        /// </summary>
        private void UpdateRemainingZombiesForQueue(ZombieType type){
            if (metaModel.zombiesRemaining.ContainsKey (type)) {
               metaModel.zombiesRemaining[type] -= 1;
            }
        }

        private void ProcessInQueueZombieData()
        {
            //Prepare in-queue list
            metaModel.zombiesInQueue.Clear();
            
            //In-Queue Trap zombies
            int queuedZombieCount = 0;
            if (metaModel.zombiesRemaining.ContainsKey (ZombieType.TRAP)) {
                // Self-destructed trap zombies are taken off the trap count before queuing: 4
                // remaining with 1 self-destructed queues 3, and a result of exactly 0 drops the
                // TRAP key.
                queuedZombieCount = metaModel.zombiesRemaining[ZombieType.TRAP] - metaModel.selfDestructZombieCount;
                if (queuedZombieCount == 0)
                    metaModel.zombiesRemaining.Remove (ZombieType.TRAP);
                else
                    metaModel.zombiesRemaining[ZombieType.TRAP] = queuedZombieCount;
            }
            
            // Runs after the Clear above, so the queue holds only zombies from this result.
            metaModel.PopulateZombiesInQueue();
        }
    }
}
