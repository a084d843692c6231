/*
 * Opens the saga meta game. It dispatches the init signal so the engine config gets loaded, then
 * fetches the mini game state from the server, or from mock JSON after a 0.5 second coroutine
 * delay. Results go to the base OnMiniGameCallback, and a successful server fetch also sends a
 * BEGIN analytics event with the player's current level and sub level.
 */
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.commands;
using com.norvedor.videobingo.messages;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class ShowMetaSagaCommand : ShowMetaGameCommand
	{
		#region Inject

		[Inject] private IContainerManager containerManager;
		[Inject] public InitMetaGameSignal initMetaGameSignal { get; set; }
		[Inject] public MetaSagaModel metaModel { get; set; }

		#endregion Inject

		public override void Execute()
		{
			base.Execute();

			// MetagameSaga binds InitMetaGameSignal to InitMetaSagaCommand, which fills
			// MetaSagaModel.engineConfig.
			initMetaGameSignal.Dispatch();

			MetaSagaMiniGameRoot metaSagaMiniGameRoot = new MetaSagaMiniGameRoot();
			metaSagaMiniGameRoot.rootObject = new MetaSagaSessionState();

			if (MockData.IsActive())
			{
				UseTestData();
			}
			else
			{
				GetMiniGameData<MetaSagaMiniGameRoot, MetaSagaSpinResultVO, MetaSagaMiniGameSpinParams>(metaSagaMiniGameRoot, OnCallback);
			}
		}

		#region CallBacks

		protected void OnCallback(MetaSagaSpinResultVO result)
		{
			if (result != null)
			{
				VBLog.LeaveBreadcrumb(@"[ShowMetaSagaCommand] : " + "\n" + JsonConvert.SerializeObject(result));
			}
			else
			{
				VBLog.LeaveBreadcrumb(@"MiniGameMove Failed!!!");
			}

			// A null result reaches the base callback as a failure, and no analytics event is sent
			// for it.
			OnMiniGameCallback(result, result == null);
			
			if (result != null)
			{
				SendMetaGameEnterAnalyticsEvent(result);
			}
		}

		#endregion CallBacks

		private void UseTestData()
		{
			var responseVo = JsonConvert.DeserializeObject<MetaSagaSpinResultVO>(MockData.GetMiniGameMoveData());

			// The mock path bypasses OnCallback, so it logs nothing and sends no BEGIN event.
			CoroutineManager.StartCoroutine("Default-Coroutine", TestCallback(responseVo));
		}

		private IEnumerator TestCallback(MetaSagaSpinResultVO vo)
		{
			yield return new WaitForSeconds(0.5f);

			OnMiniGameCallback(vo, false);
		}
		
		private void SendMetaGameEnterAnalyticsEvent(MetaSagaSpinResultVO result)
		{
			var data = new Dictionary<string, object>();

			data.Add("game_name", "video_bingo");
			data.Add("TLCname", gameModel.tlcName);
			data.Add("MetagameType", gameModel.metagameType);
			data.Add("coins_balance", containerManager.GetTokenBalance());
			data.Add("raltero_credits_balance", containerManager.GetCreditBalance());
			
			if (gameModel.VBSessionID == 0)
			{
				data.Add("trigger", "game_lobby");
			}
			else
			{
				data.Add("session_id", gameModel.VBSessionID);
				data.Add("trigger", "ingame");
			}

			// Both level fields are read from the result's spin params, which must carry a current
			// level and a current sub level.
			data.Add("level_id", result.newSessionState.minigameSpinParams.currentLevel.id);
			SagaSubNodeInfo subNode = result.newSessionState.minigameSpinParams.currentSubLevel;
			// sub_level_id falls back to 0 when the current sub level has no award.
			int subIxdefenID = subNode.award == 0 ? 0 : subNode.id;
			data.Add("sub_level_id", subIxdefenID);
			
			VbAnalyticDataVO vbAnalyticEvent = new VbAnalyticDataVO("BINGO", "MINIGAME", "BEGIN");	

			foreach (var item in data)
			{
				vbAnalyticEvent.AddEventData(item.Key, item.Value);
			}
			
			vbAnalyticsSignal.Dispatch(vbAnalyticEvent);
		}
	}
}
