/*
 * Requests the zombie session's initial state and calls Retain right after the request. OnCallback
 * logs the state as JSON and forwards it with a flag that is true when the state is null.
 */
using Zenject;
using UnityEngine;
using Newtonsoft.Json;
using FrameLib;
using FrameLib.Utilities;

using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
	public class UpdateMetaZombieSessionStateCommand : UpdateMetaGameSessionStateCommand 
    {
		public override void Execute () {
			avc.GetInitialState<MetagameZombieSessionState> (OnCallback);
			Retain ();


		}

		private void OnCallback (MetagameZombieSessionState result) {

            string dataJson = JsonConvert.SerializeObject (result);
            Debug.LogWarning(" UpdateMetaZombieSessionStateCommand  (MetagameZombieSessionState) :\n" + dataJson);
			OnSessionDataReceived (result == null,result);
		}

	}
}
