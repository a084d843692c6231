/*
 * Sends the zombie metagame's progress to the server when a progress node completes, and routes
 * the reply to the base callback. Execute reads the session state and fills its spin params from
 * MetagameZombieModel: the save option, streaks, kill totals, wave progress, on-stage zombies and
 * per-type kill counts. It then calls ProcessNodeComplete with OnNodeComplete as the reply
 * handler. The model must already hold a current wave, since that wave's id and enemy total are
 * read.
 */
using Zenject;
using FrameLib;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;
using FrameLib.Utilities;
using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
    public class OnMetagameZombieProgressNodeComplete :  OnMetaProgressNodeComplete
    {
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        private IVBNetworkService networkService;

        public override void Execute() {
            base.Execute ();

            MetagameZombieMiniGameRoot spinData = new MetagameZombieMiniGameRoot ();
            spinData.rootObject = networkService.GetSessionState () as MetagameZombieSessionState;

            MetagameZombieModel model = metaGameModel as MetagameZombieModel;

            MetagameZombieSpinParams spinParams = spinData.GetMesmoSessionState().GetMiniGameSpinParams<MetagameZombieSpinParams>() as MetagameZombieSpinParams;
            spinParams.SetMetaGameOption ("save");			
			spinParams.killStreakCount = model.streakCount;
			spinParams.currentStreakCount = model.currentStreakCount;
            spinParams.totalProgress.completed = model.totalZombiesKilled;
            // Wave progress pairs the kills in this wave with the wave's enemy total.
            spinParams.levelProgress = new ProgressData (model.zombiesKilledInWave, model.currentWave.totalEnemiesToKill);
            spinParams.clientData.zombiesOnStage = model.zombiesOnStage;
			// Sent as 0 here, while the regular save command sends the model's self-destruct
			// count.
			spinParams.clientData.selfDestructZombies = 0;
            spinParams.clientData.waveId = model.currentWave.id;

            //populate killed zombies 
            spinParams.zombiesKilled.Clear ();
            foreach (KeyValuePair<ZombieType, int> entry in model.zombiesKilled) {
                spinParams.zombiesKilled.Add(new KilledCount((int)entry.Key, entry.Value));
            }

            spinParams.collectibleCount = collectionsModel.GetCollectiblesCount();

            // Serialized only for the log line below; the data itself goes through
            // ProcessNodeComplete.
            string request = JsonConvert.SerializeObject(spinParams);
            Debug.LogWarning(" OnMetagameZombieProgressNodeComplete .... request (MetagameZombieSpinParams) :\n" + request);
            ProcessNodeComplete<MetagameZombieMiniGameRoot,MetagameZombieSpinResultVO,MetagameZombieSpinParams>(spinData,OnNodeComplete,true);

        }

        private void OnNodeComplete(MetagameZombieSpinResultVO result)
        {
            try{
                VBLog.LeaveBreadcrumb("[OnMetagameZombieProgressNodeComplete]: OnNodeComplete");
                // A null result is passed on with the failure flag set; exceptions from the
                // callback are logged and not rethrown.
                IMetaSpinResultVO spinResultVO = result == null ? null : result;
                OnCallback (spinResultVO, result == null, true);
            }catch(System.Exception e){
                VBLog.LogHandledException(new LogException("[OnMetagameZombieProgressNodeComplete]: OnNodeComplete: Error", e));
            }
        }
    }
}
