/*
 * Saves saga progress and reports a meta game exit. It sends a fresh request through SendSaveData,
 * or calls the base callback directly when mock data is active. In both cases it also sends an END
 * analytics event carrying the current level and sub level.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.commands;
using com.norvedor.videobingo.messages;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class SaveMetaSagaDataCommand : MetaGameSaveProgressCommand
	{
		#region Injections

		[Inject]
		public MetaSagaModel metaModel { get; set; }

		[Inject] private IContainerManager containerManager;

		#endregion

		public override void Execute()
		{
			base.Execute();

			MetaSagaMiniGameRoot metaSagaMiniGameRoot = new MetaSagaMiniGameRoot();
			metaSagaMiniGameRoot.rootObject = new MetaSagaSessionState();
			
			// While the meta game is unfinished, the request clears both completion flags and the
			// save data, so the save reports no completion; a finished meta game sends the request
			// as constructed.
			if (metaModel.IsMetaGameComplete == false)
			{
				MetaSagaMiniGameSpinParams metaSagaMiniGameSpinParams = metaSagaMiniGameRoot.GetMesmoSessionState().GetMiniGameSpinParams<MetaSagaMiniGameSpinParams>() as MetaSagaMiniGameSpinParams;
				metaSagaMiniGameSpinParams.currentNodeComplete = false;
				metaSagaMiniGameSpinParams.isSubLevelComplete = false;
				metaSagaMiniGameSpinParams.saveData = null;
			}
			if (MockData.IsActive())
			{
				OnCallback(null, true);
			}
			else
			{
				SendSaveData<MetaSagaMiniGameRoot, MetaSagaSpinResultVO, MetaSagaMiniGameSpinParams>(metaSagaMiniGameRoot, OnSaveCallback);
			}

			SendMetaGameExitAnalyticsEvent();

			VBLog.LeaveBreadcrumb(@"SaveMetaSagaDataCommand:  " + "\n" + JsonConvert.SerializeObject(metaSagaMiniGameRoot));
		}

		protected void OnSaveCallback(MetaSagaSpinResultVO result)
		{
			IMetaSpinResultVO metaPf = (result == null) ? null : result;

			// A null reply reaches the base callback as a failure.
			OnCallback(metaPf, result == null);
		}
		
		protected void SendMetaGameExitAnalyticsEvent()
		{
			var data = new Dictionary<string, object>();

			data.Add("game_name", "video_bingo");
			data.Add("TLCname", gameModel.tlcName);
			data.Add("MetagameType", gameModel.metagameType);
			data.Add("coins_balance", containerManager.GetTokenBalance());
			data.Add("raltero_credits_balance", containerManager.GetCreditBalance());
			
			// Same lobby or in-game rule as the other analytics events: a session id of 0 means
			// the lobby.
			if (gameModel.VBSessionID == 0)
			{
				data.Add("trigger", "game_lobby");
			}
			else
			{
				data.Add("session_id", gameModel.VBSessionID);
				data.Add("trigger", "ingame");
			}

			data.Add("level_id", metaModel.CurrentLevel);
			// sub_level_id is 0 when the current sub level has no award and its id otherwise;
			// currentSubLevel must already be set in the model.
			int subIxdefenID = metaModel.currentSubLevel.award == 0 ? 0 : metaModel.currentSubLevel.id;
			data.Add("sub_level_id", subIxdefenID);
			
			VbAnalyticDataVO vbAnalyticEvent = new VbAnalyticDataVO("BINGO", "MINIGAME", "END");	

			foreach (var item in data)
			{
				vbAnalyticEvent.AddEventData(item.Key, item.Value);
			}
			
			vbAnalyticsSignal.Dispatch(vbAnalyticEvent);
		}
	}
}
