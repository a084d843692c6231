/*
 * Saves the zombie metagame's progress to the server. While the metagame is incomplete, Execute
 * fills the session's spin params from MetagameZombieModel and CollectionsModel: streaks, kill
 * totals, wave progress, on-stage zombies, the self-destruct count and per-type kills.
 * SendSaveData then sends the data whether or not the metagame is complete. OnSaveCallback passes
 * the reply to the base callback, flagging a null reply as a failure, and then logs it.
 */
using Zenject;
using FrameLib;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

using com.norvedor.videobingo.meta.shooter;
using FrameLib.Utilities;

namespace com.norvedor.videobingo.meta.shooter
{
	public class SaveMetagameZombieDataCommand : MetaGameSaveProgressCommand
	{
		[Inject]
		private IVBNetworkService networkService;

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

		public override void Execute () {
			base.Execute ();

			//Send network call
			MetagameZombieMiniGameRoot spinData = new MetagameZombieMiniGameRoot ();
			spinData.rootObject = networkService.GetSessionState () as MetagameZombieSessionState;

			MetagameZombieModel model = metagameModel as MetagameZombieModel;

			// When the metagame is complete the params are left untouched, yet the save below is
			// still sent.
			if (!model.isMetaGameComplete) {
                MetagameZombieSpinParams spinParams = spinData.GetMesmoSessionState().GetMiniGameSpinParams<MetagameZombieSpinParams>() as MetagameZombieSpinParams;
                spinParams.SetMetaGameOption ("save");
                // Marks this save as not completing a node.
                spinParams.currentNodeComplete = false;
				spinParams.killStreakCount = model.streakCount;
				spinParams.currentStreakCount = model.currentStreakCount;
                spinParams.totalProgress.completed = model.totalZombiesKilled;
                spinParams.levelProgress = new ProgressData (model.zombiesKilledInWave, model.currentWave.totalEnemiesToKill);
                spinParams.clientData.zombiesOnStage = model.zombiesOnStage;
				// Sends the live self-destruct count, which the next spin result reads back to
				// reduce the queued trap zombies.
				spinParams.clientData.selfDestructZombies = model.selfDestructZombieCount;
				// currentLevel holds the wave id set when the last spin result was applied.
				spinParams.clientData.waveId = model.currentLevel;

				//populate killed zombies 
				spinParams.zombiesKilled.Clear ();
				foreach (KeyValuePair<ZombieType, int> entry in model.zombiesKilled) {
					spinParams.zombiesKilled.Add(new KilledCount((int)entry.Key, entry.Value));
				}

                spinParams.collectibleCount = collectionsModel.GetCollectiblesCount();

                string request = JsonConvert.SerializeObject(spinParams);
                Debug.LogWarning(" SaveMetagameZombieDataCommand .... request (MetagameZombieSpinParams) :\n" + request);
            }

			SendSaveData<MetagameZombieMiniGameRoot, MetagameZombieSpinResultVO, MetagameZombieSpinParams> (spinData, OnSaveCallback);

		}

		protected void OnSaveCallback (MetagameZombieSpinResultVO result) {
			IMetaSpinResultVO spinResultVO = result == null ? null : result;
			OnCallback (spinResultVO, result == null);

            if (result != null)
            {
                string response = JsonConvert.SerializeObject(result);
                Debug.LogWarning(" SaveMetagameZombieDataCommand .... response (MetagameZombieSpinParams) :\n" + response);
            }else
                Debug.LogWarning(" SaveMetagameZombieDataCommand .... response result is NULL (EXCEPTION) :\n" + result);
        }
	}
}
