/*
 * Runs one lane of the shooter. It keeps one slot per spawn position and fills an empty slot with
 * a pooled zombie object when SpawnZombie is signalled; the slot is cleared on KillZombie or when
 * the wave completes. Every lane receives the hit and miss signals and filters them by laneId. A
 * matching lane drops a pooled pumpkin from the top of the screen with a 0.3 s tween; on a hit, a
 * blast, a short pause of the zombie and a floating award text follow. Coroutines run under one
 * named CoroutineManager entry, which Cleanup removes along with the listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class LaneMediator : VBSceneMediator
	{
		private LaneView _view;
		[Inject]
		public LaneView view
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
		public MetagameZombieModel metaGameModel { get; set; }

		[Inject]
		public SpawnZombie spawnZombie { get; set; }
		[Inject]
		public MetagameAssets assetManager { get; set; }
		[Inject]
		public PlayZombieHitAnimation onZombieHitSignal { get; set; }
		[Inject]
		public PlayMissAnimation onZombieMissSignal { get; set; }
		[Inject]
		public OnLevelComplete onLevelComplete { get; set; }
		[Inject]
		public KillZombie killZombie { get; set; }
		[Inject]
		public GameModel gameModel { get; set; }

		/// <summary>
		/// Key under which every coroutine of this mediator is started and later removed; all
		/// LaneMediator instances share the same key.
		/// </summary>
		const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.shooter.LaneMediator";

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;
		//attributes end
		public override void OnInit()
		{
			base.OnInit();

			// The list is built only when it is missing: one slot per spawn position, keyed by
			// this lane's id and the position's posId, each starting empty. An existing list is
			// kept as is.
			if (view.zombiesInLane == null)
			{
				view.zombiesInLane = new List<ZombieLaneData>();

				for (int i = 0; i < view._spawnPositions.Count; i++)
				{
					SpawnId spawnId = new SpawnId(view.laneId, view._spawnPositions[i].posId);
					view.zombiesInLane.Add(new ZombieLaneData(spawnId, null));
				}
			}
			view.InitView();
			// Listeners are added only after the slots exist, because each handler looks slots up
			// by SpawnId.
			spawnZombie.AddListener(SpawnZombie);
			onLevelComplete.AddListener(OnWaveComplete);
			onZombieHitSignal.AddListener(OnZombieHit);
			onZombieMissSignal.AddListener(OnZombieMiss);
			killZombie.AddListener(KillZombie);
		}

		private void OnZombieHit(ClickData cdata, int award)
		{
			// Only the lane named in the click's SpawnId plays the hit.
			if (cdata.spawnId.laneId == view.laneId)
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, PlayHitAnimation(cdata.spawnId, cdata.location, award));
		}
		
		private void OnZombieMiss(ClickData cdata)
		{
			// Only the lane with laneId 1 plays a miss, so the miss is shown by that lane alone
			// rather than by each listening lane.
			if (view.laneId == 1)
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, PlayMissAnimation(cdata.location));
		}

		public ZombieLaneData GetZombieInLane(SpawnId index)
		{
			// Matches when SpawnId.CompareTo returns 0; List.Find gives null when no slot matches.
			return view.zombiesInLane.Find(z => z.Id.CompareTo(index) == 0);
		}

		public void SpawnZombie(ZombieOnStage zombieStage)
		{
			// Spawns for other lanes and for slots that already hold an object are ignored, so a
			// slot never holds two zombies.
			if (zombieStage.spawnId.laneId != view.laneId)
				return;

			ZombieLaneData zombieInLane = view.zombiesInLane.Find(x => x.Id.CompareTo(zombieStage.spawnId) == 0);
			if (zombieInLane.zombieObj != null)
				return;

			// Only types the model returns a zombie for are spawned. The pool asset name is the
			// type name in lower case, e.g. BRUTE becomes "brute".
			if (metaGameModel.GetZombieOfType(zombieStage.type) != null)
			{
				GameObject zombieObj = assetManager.PooledAssets.GetAvailableInstanceOf(zombieStage.type.ToString().ToLower());
				// Parenting comes first so the scale and zero position set next are relative to
				// the spawn point's transform.
				zombieObj.transform.parent = view._spawnPositions.Find(pos => pos.posId == zombieStage.spawnId.posId).position;
				zombieObj.transform.localScale = Vector3.one;
				zombieObj.transform.localPosition = Vector3.zero;

				// Every mesh is put on the Default layer at the lane's layerOrder, so all zombies
				// of one lane share a draw order.
				MeshRenderer[] meshes = zombieObj.GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer mesh in meshes)
				{
					mesh.sortingLayerName = "Default";
					mesh.sortingOrder = view.layerOrder;
				}

				// Stores the object in its slot, then gives the view its SpawnId and the lane's
				// end markers before InitZombie. ZombieBlinkMediator.DoPopin later reads those
				// markers.
				ZombieLaneData zomLaneData = GetZombieInLane(zombieStage.spawnId);
				zomLaneData.zombieObj = zombieObj;
				ZombieView zomView = zombieObj.GetComponent<ZombieView>();
				zomView._Id = zombieStage.spawnId;
				zomView._LeftEndMarker = view.leftEndMarker;
				zomView._RightEndMarker = view.rightEndMarker;
				zomView.InitZombie();
			}
		}

		private IEnumerator PlayMissAnimation(Vector2 location)
		{
			commonGameObjectRefs.GetAudioController().PlaySound("SFX_ZombieKill");
			
			// A miss falls to the click's own height. After 0.3 s the pumpkin returns to the pool
			// and a red "Miss" appears at the click's x, with y fixed at -1.3 in lane space.
			Vector3 dropPos = view.ScreenToLocalPoint(location);
			GameObject dropObj = InitDropObjAt(dropPos);

			LeanTween.moveLocalY(dropObj, dropPos.y, 0.3f).setEase(LeanTweenType.linear).setOnComplete(() =>
			{					
				assetManager.PooledAssets.ReclaimInstance(dropObj);
				
				Color c = Color.red;
				string message = "Miss";
										
				dropPos.y = -1.3f;
	
				GameObject textPfPopup = assetManager.References.GetPrefabByName("PfHitFloatText");
				view.ShowAwardText(textPfPopup, message, dropPos, c);
			});
			// All timing comes from the tween callback, so the coroutine itself ends after one
			// frame.
			yield return null;
		}

		private IEnumerator PlayHitAnimation(SpawnId id, Vector2 location, int award)
		{
			commonGameObjectRefs.GetAudioController().PlaySound("SFX_ZombieKill");
			
			Vector3 dropPos = view.ScreenToLocalPoint(location);
			// Unlike a miss, a hit always drops to local y 1, whatever the click's height; the
			// blast and award text appear there.
			dropPos.y = 1f;
			GameObject dropObj = InitDropObjAt(dropPos);

			LeanTween.moveLocalY(dropObj, dropPos.y, 0.3f).setEase(LeanTweenType.linear).setOnComplete(() =>
			{					
				assetManager.PooledAssets.ReclaimInstance(dropObj);								
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, PlayHitEffects(id, dropPos, award));
			});
			yield return null;
		}

		/// <summary>
		/// Takes a pumpkin from the pool, parents it to this mediator's transform and places it at
		/// dropPos. It then replaces the y with the screen's top edge (screen y = Screen.height)
		/// converted into local space, so callers can tween it down to dropPos.y.
		/// </summary>
		private GameObject InitDropObjAt(Vector3 dropPos)
		{
			GameObject dropObj = assetManager.PooledAssets.GetAvailableInstanceOf("PfPumpkin");
			dropObj.transform.localPosition = Vector3.zero;
			dropObj.transform.parent = this.transform;
			dropObj.transform.localScale = Vector3.one;

			dropObj.transform.localPosition = dropPos;

			Vector3 anchorPos = new Vector3(0, Screen.height, 0);
			anchorPos = Camera.main.ScreenToWorldPoint(anchorPos);
			anchorPos = dropObj.transform.parent.InverseTransformPoint(anchorPos);
			Vector3 localPosition = dropObj.transform.localPosition;
			localPosition.y = anchorPos.y;
			dropObj.transform.localPosition = localPosition;

			dropObj.transform.SetAsLastSibling();

			return dropObj;
		}

		private IEnumerator PlayHitEffects(SpawnId id, Vector3 location, int award)
		{
			// If the slot still holds a zombie, its movement is paused during the 0.3 s wait below
			// and then resumed. An already emptied slot only gets the blast.
			ZombieLaneData zombieLaneData = GetZombieInLane(id);
			ZombieMediator zombieMed = null;

			if (zombieLaneData.zombieObj != null)
			{
				zombieMed = zombieLaneData.zombieObj.GetComponent<ZombieMediator>();
				zombieMed.PauseMovements();
			}

			GameObject blast = assetManager.PooledAssets.GetAvailableInstanceOf("PfPumpkinBlast");
			view.PlayExplosionAnimation(blast, location);

			// The blast goes back to the pool 0.5 s after it starts, independently of this
			// coroutine.
			LeanTween.delayedCall(0.5f, () => assetManager.PooledAssets.ReclaimInstance(blast));

			yield return new WaitForSeconds(0.3f);

			if (zombieMed != null)
			{
				zombieMed.ResumeMovements();
			}

			// An award of -999 shows no text, and neither does any award outside META_GAME.
			// Otherwise 5 shows a green "+5", while 0 or -3 show a red "0" or "-3".
			if (award != -999 && gameModel.gameState == ENUM_GAME_STATE.META_GAME)
			{
				Color c = award <= 0 ? Color.red : Color.green;
				string message = award <= 0 ? award.ToString() : "+" + award.ToString();

				GameObject textPfPopup = assetManager.References.GetPrefabByName("PfHitFloatText");
				view.ShowAwardText(textPfPopup, message, location, c);
			}

			yield return null;
		}

		public void KillZombie(SpawnId id, bool selfDestruct)
		{
			if (id.laneId != view.laneId)
				return;

			ZombieLaneData zombieLaneData = GetZombieInLane(id);
			// Only the slot reference is cleared, so SpawnZombie can fill the slot again; the
			// object is neither destroyed nor pooled here.
			zombieLaneData.zombieObj = null;
		}

		private void OnWaveComplete()
		{
			// At wave end each occupied slot's object is destroyed, not pooled, and the slot is
			// emptied.
			foreach (ZombieLaneData zomData in view.zombiesInLane)
			{
				if (zomData.zombieObj != null)
				{
					Destroy(zomData.zombieObj);
					zomData.zombieObj = null;
				}
			}
		}
		public override void Cleanup()
		{
			// Exceptions are logged instead of thrown. A throw skips the remaining removals and
			// base.Cleanup.
			try
			{
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				
				spawnZombie.RemoveListener(SpawnZombie);
				onZombieHitSignal.RemoveListener(OnZombieHit);
				onZombieMissSignal.RemoveListener(OnZombieMiss);
				onLevelComplete.RemoveListener(OnWaveComplete);
				killZombie.RemoveListener(KillZombie);
				
				base.Cleanup();
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[LaneMediator]: Cleanup: Error", e));
			}
		}
	}
}
