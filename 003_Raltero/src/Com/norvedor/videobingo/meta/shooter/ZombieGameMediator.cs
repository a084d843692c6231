/*
 * Drives the shooter's overall screen. On init it points the shared MetagameAssets at the view's
 * reference cache and object pool, then listens for level, shot, ammo, kill-streak, wave and leave
 * signals. The handlers refresh the pumpkin and zombie counters from the models and show text
 * popups built from prefabs. A completed wave shows a popup and dispatches
 * MetaNodeCompletionSignal one second later. _lastNotificationObj keeps out-of-ammo and completion
 * notices to one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{

	public class ZombieGameMediator : VBSceneMediator
	{
		private ZombieGameView _view;
		[Inject]
		public ZombieGameView view
		{
			get
			{
				return _view;
			}
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		//attributes start

		[Inject]
		public CollectionsModel collectionsModel { get; set; }
		[Inject]
		public MetagameZombieModel metaGameModel { get; set; }
		[Inject]
		public OnPumpkinShotComplete onPumpkinShotComplete { get; set; }
		[Inject]
		public MetagameAssets assetManager { get; set; }
		[Inject]
		public OnLevelReady onLevelReady { get; set; }
		[Inject]
		public OnClickSignal onClickSignal { get; set; }
		[Inject]
		public OnLevelComplete onLevelComplete { get; set; }
		[Inject]
		public MetaNodeCompletionSignal metaNodeCompleteSignal { get; set; }
		[Inject]
		public PlayOutofAmmoAnimation playOutofAmmoAnimation { get; set; }
		[Inject]
		public PlayKillStreakAnimation playKillStreakAnimation { get; set; }
		[Inject]
		public ShowCompletionPopup showCompletionPopupSignal { get; set; }
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;
		
		[Inject]
		public LeaveMetagame leaveMetagame { get; set; }

		//attributes end

		const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.shooter.ZombieGameMediator";

		private GameObject _lastNotificationObj;

		public override void OnInit()
		{
			base.OnInit();

			// References must be initialised here, before any lane or popup looks up a prefab by
			// name.
			assetManager.References = view.AssetList;
			assetManager.References.Init();

			assetManager.PooledAssets = _view.ObjectPool;

			view.InitView();
			onLevelReady.AddListener(OnLevelReady);
			onPumpkinShotComplete.AddListener(OnPumpkinShotComplete);
			onLevelComplete.AddListener(OnWaveComplete);
			playOutofAmmoAnimation.AddListener(OnOutofAmmo);
			playKillStreakAnimation.AddListener(OnKillStreakAward);
			
			leaveMetagame.AddListener(OnLeaveMetagameSignal);
		}
		
		private void OnLeaveMetagameSignal()
		{
			// A notice that is still showing, such as the permanent completion popup, is destroyed
			// on leaving.
			if (_lastNotificationObj != null)
			{
				Destroy(_lastNotificationObj);
				_lastNotificationObj = null;
			}

			
			commonGameObjectRefs.GetAudioController().PlaySound("SFX_TlcOpenClose");
		}

		public override void Cleanup()
		{
			try
			{
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				
				base.Cleanup();
				onLevelReady.RemoveListener(OnLevelReady);
				onPumpkinShotComplete.RemoveListener(OnPumpkinShotComplete);
				onLevelComplete.RemoveListener(OnWaveComplete);
				playOutofAmmoAnimation.RemoveListener(OnOutofAmmo);
				playKillStreakAnimation.RemoveListener(OnKillStreakAward);
				leaveMetagame.RemoveListener(OnLeaveMetagameSignal);
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[ZombieGameMediator]: Cleanup: Error", e));
			}
		}

		private void OnLevelReady()
		{			
			// The zombie counter is hidden at the last milestone.
			bool showZombieCounter = !metaGameModel.IsLastMileStone(metaGameModel.currentLevel);
			view.ShowZombieCounter(showZombieCounter);
			
			view.UpdatePumpkinCount(collectionsModel.GetCollectiblesCount());

			// On level ready the counter shows the progress's completed count; after a shot it
			// shows totalZombiesKilled against the same required total.
			view.UpdateZombieCount(
				metaGameModel.resultVO.metaGameWins.totalProgress.completed,
				metaGameModel.resultVO.metaGameWins.totalProgress.required
			);

			if (metaGameModel.isMetaGameComplete)
			{
				ShowMetaGameCompletePopup();
			}
		}

		private void OnPumpkinShotComplete()
		{
			view.UpdatePumpkinCount(collectionsModel.GetCollectiblesCount());
			view.UpdateZombieCount(
				metaGameModel.totalZombiesKilled,
				metaGameModel.resultVO.metaGameWins.totalProgress.required
			);
		}

		private void OnOutofAmmo()
		{
			// Unity's == reports a destroyed object as null, so once the 1 s popup is destroyed
			// another notice can appear; while one is showing, repeats are ignored.
			if (_lastNotificationObj == null)
			{
				_lastNotificationObj = ShowTextPopup("PfTextPopup", "Shucks - no more eggs!", Vector3.zero);
			}
		}

		private void OnWaveComplete()
		{
			// The popup sits 40 units above centre for 1.5 s; the node-complete signal follows
			// after a 1 s wait.
			ShowTextPopup("PfTextPopup", "Easter Eggs Filled!", Vector3.up * 40, 1.5f);
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, NotifyLevelComplete());
		}

		private void OnKillStreakAward(string awardText)
		{
			commonGameObjectRefs.GetAudioController().PlaySound("SFX_KillStreak");
			ShowTextPopup("PfSquashTextPopup", awardText, Vector3.zero, 2);
		}

		IEnumerator NotifyLevelComplete()
		{
			yield return new WaitForSeconds(1f);

			metaNodeCompleteSignal.Dispatch();
		}

		public void ShowMetaGameCompletePopup()
		{
			if (_lastNotificationObj == null)
			{
				// A timer of -1 keeps this popup until leaving the metagame destroys it.
				_lastNotificationObj = ShowTextPopup("PfTextPopup", "You’ve filled all the Baskets!", Vector3.zero, -1);
			}
		}
		
		public GameObject ShowTextPopup(string prefabName, string message, Vector3 positionOffset, float destroyTimer = 1)
		{
			// Popups are instantiated rather than pooled, parented to the view and given their own
			// canvas sorting. Any timer other than -1 destroys the popup after that many seconds.
			GameObject textPopup = GameObject.Instantiate(assetManager.References.GetPrefabByName(prefabName)) as GameObject;
			textPopup.transform.parent = view.transform;

			textPopup.transform.localScale = Vector3.one;
			
			textPopup.transform.localPosition = Vector3.zero + positionOffset;
			
			textPopup.GetComponentInChildren<Canvas>().overrideSorting = true;
			textPopup.GetComponentInChildren<UnityEngine.UI.Text>().text = message;

			if (destroyTimer != -1)
			{
				LeanTween.delayedCall(destroyTimer, () =>
				{
					Destroy(textPopup);
				});
			}

			return textPopup;
		}
	}
}
