/*
 * Opens the collection metagame: it signals init, requests mini game data from the server, then
 * hands the reply to OnMiniGameCallback with a failure flag and plays the open/close sound.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
	public class ShowMetagameCollection1Command : ShowMetaGameCommand
	{
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

		[Inject]
		public InitMetaGameSignal initMetaGameSignal { get; set; }

		public override void Execute()
		{
			base.Execute();
			initMetaGameSignal.Dispatch ();
			var request = new VBCollectionMiniGameRoot();

			var state = new VBCollectionSessionState();

			request.rootObject = state;

			GetMiniGameData<VBCollectionMiniGameRoot, MetagameCollection1SpinResultVO, VBCollectionMiniGameSpinParams> ( request, OnCallback );
		}		

		/// <summary>
		/// A null result is logged as a handled exception and forwarded with the failure flag set;
		/// the sound plays whether or not the request succeeded.
		/// </summary>
		protected void OnCallback ( MetagameCollection1SpinResultVO result )
		{
			// server response
			if (result != null) 
			{
				VBLog.LeaveBreadcrumb("[ShowMetagameCollection1Command]: Response : " + JsonConvert.SerializeObject(result));
			} 
			else 
			{
				VBLog.LogHandledException (new Exception("[ShowMetagameCollection1Command]: Response Failed!!!"));
			}

			OnMiniGameCallback(result, (result == null));

			commonGameObjectRefs.GetAudioController().PlaySound("SFX_ProgressionOpenClose", false);
		}
	}
}
