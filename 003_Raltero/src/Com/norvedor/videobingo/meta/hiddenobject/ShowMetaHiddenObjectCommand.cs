/*
 * Opens the hidden-object meta game. It first dispatches the init signal, which the binder routes
 * to InitMetaHiddenObjectCommand, and then fetches the mini-game state. In live mode it sends a
 * request built on a fresh session state and reports through OnCallback. In mock mode it parses a
 * canned move result and delivers it from a coroutine after half a second. Both paths end in the
 * base OnMiniGameCallback with the result and a failure flag.
 */
using com.norvedor.videobingo.arcade.model;
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.rest.mock;
using com.norvedor.videobingo.util;
using Newtonsoft.Json;
using System;
using System.Collections;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class ShowMetaHiddenObjectCommand : ShowMetaGameCommand
	{

		/// <summary>
		/// Names the coroutine-manager entry used for the mock delay; TestCallback removes that
		/// entry when it finishes.
		/// </summary>
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.ShowMetaHiddenObjectCommand";

		[Zenject.Inject]
		public InitMetaGameSignal initMetaGameSignal { get; set; }

		public override void Execute ()
		{
			base.Execute();
			// Dispatched before any data request, so the engine config is extracted before the
			// mini-game data arrives.
			initMetaGameSignal.Dispatch();
			MetaHiddenObjectMiniGameRoot gameRoot = new MetaHiddenObjectMiniGameRoot ();
			gameRoot.rootObject = new MetaHiddenObjectSessionState ();

			if (MockData.IsActive()) {
				UseTestData ();
			} else{
                GetMiniGameData<MetaHiddenObjectMiniGameRoot, MetaHiddenObjectSpinResultVO, MetaHiddenObjectMiniGameSpinParams>(gameRoot, OnCallback);
            }
		}

		protected void OnCallback(MetaHiddenObjectSpinResultVO result)
		{
			// A null response is logged as a handled exception but still forwarded, with the
			// failure flag set to true.
			if (result != null) {
				VBLog.LeaveBreadcrumb("[ShowMetaHiddenObjectCommand]: Response : " + JsonConvert.SerializeObject (result));
			}
			else{
				VBLog.LogHandledException(new Exception("[ShowMetaHiddenObjectCommand]: Response Failed!!!"));
			}
			OnMiniGameCallback (result, result==null);
		}

		private void UseTestData()
		{
			MetaHiddenObjectSpinResultVO result = JsonConvert.DeserializeObject<MetaHiddenObjectSpinResultVO>(MockData.GetMiniGameMoveData());
			CoroutineManager.StartCoroutine (COROUTINES_MANAGER_NAME, TestCallback (result));
		}

		private IEnumerator TestCallback(MetaHiddenObjectSpinResultVO vo)
		{
			// Waits 0.5 seconds and removes the manager entry before delivering the mock result as
			// a success.
			yield return new WaitForSeconds (0.5f);
			CoroutineManager.RemoveManager (COROUTINES_MANAGER_NAME);
			OnMiniGameCallback (vo, false);
		}
	}
}
