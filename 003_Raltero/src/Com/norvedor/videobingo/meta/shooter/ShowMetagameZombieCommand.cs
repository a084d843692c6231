/*
 * Opens the zombie metagame. Execute runs the base command, dispatches InitMetaGameSignal, sets
 * the session's spin params to the click option and requests minigame data. OnCallback hands the
 * result to OnMiniGameCallback, flagging a null result as a failure, and plays the open sound.
 */
using Zenject;
using FrameLib;
using Newtonsoft.Json;
using UnityEngine;

using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ShowMetagameZombieCommand : ShowMetaGameCommand
	{

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

		[Inject]
		private IVBNetworkService networkService;

		[Inject]
		public InitMetaGameSignal initMetaGameSignal { get; set; }

		public override void Execute () {
			base.Execute ();
			initMetaGameSignal.Dispatch ();

			MetagameZombieMiniGameRoot spinData = new MetagameZombieMiniGameRoot ();
			spinData.rootObject = networkService.GetSessionState () as MetagameZombieSessionState;
            MetagameZombieSpinParams spinParams = spinData.GetMesmoSessionState().GetMiniGameSpinParams<MetagameZombieSpinParams>() as MetagameZombieSpinParams;
            // The click option sets this request apart from the save option used by the save and
            // node-complete commands.
            spinParams.SetMetaGameOption ("click");
            
			GetMiniGameData <MetagameZombieMiniGameRoot, MetagameZombieSpinResultVO, MetagameZombieSpinParams> (spinData, OnCallback);

		}

		/// <summary>
		/// Runs for both a real result and a null one, and the sound plays in either case.
		/// </summary>
		protected void OnCallback (MetagameZombieSpinResultVO result) 
        {
            if(result != null)
                Debug.LogWarning(" ShowMetagameZombieCommand  (spinResultVO) :\n" + JsonConvert.SerializeObject (result));
            else
                Debug.LogWarning(" ShowMetagameZombieCommand result is NULL (EXCEPTION) :\n" + result);

			OnMiniGameCallback (result, result == null);
			commonGameObjectRefs.GetAudioController ().PlaySound ("SFX_TlcOpenClose", false);
		}
	}
}
