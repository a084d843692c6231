/*
 * Runs the shooter level. Screen clicks become hits or misses; each shot spends a collectible;
 * health and kill streaks are tracked in the shared MetagameZombieModel; queued zombies spawn into
 * free lane slots on a timer. OnInit must run first: it builds the view's lane list, which hit
 * tests and spawn placement read, and subscribes to the level-show, click and kill signals that
 * Cleanup removes. A shot passes from OnClick to OnZombieClicked, and at zero health to
 * OnZombieKilled. That call either ends the wave by clearing the model's lists or restarts the
 * spawn timer.
 */
using System;
using Zenject;
using UnityEngine;
namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieLevelMediator : VBSceneMediator
	{
		[Inject]
		public ZombieLevelView view
		{
			get { return _view; }
			set
			{
				_view = value;
				// Also sets the base mediator's view, so the base class and this class work on the
				// same object.
				base.view = _view;
			}
		}
		[Inject]
		public MetagameZombieModel metaGameModel{ get; set; }

		[Inject]
		public CollectionsModel collectionsModel{ get; set; }

		[Inject]
		public ShowZombieLevel showZombieLevel{ get; set; }

		[Inject]
		public SpawnZombie spawnZombie{ get; set; }

		[Inject]
		public OnLevelReady onLevelReady{get;set;}

		[Inject]
		public PumpkinShot pumpkinShot{ get; set; }

		[Inject]
		public OnPumpkinShotComplete OnPumpkinShotComplete{get;set;}

		[Inject]
		public UpdateZombieHealth updateZombieHealth{ get; set; }

		[Inject]
		public KillZombie killZombie{get;set;}

		[Inject]
		public OnClickSignal onClickSignal{get;set;}

		[Inject]
		public OnLevelComplete onLevelComplete{ get; set; }

		[Inject]
		public OnZombieClick playHitAnimation{get;set;}

		[Inject]
		public PlayKillStreakAnimation playKillStreakAnimation{get;set;}

		[Inject]
		public MetagameAssets assetManager{ get; set; }

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			showZombieLevel.AddListener(OnInitializeZombieLevel);
			onClickSignal.AddListener(OnClick);
			killZombie.AddListener(OnZombieKilled);
		}


		void OnClick(Vector2 pos)
		{
			// Once the meta game is complete, clicks are ignored entirely.
			if (metaGameModel.isMetaGameComplete)
				return;
			foreach (LaneView lane in view.lanes) {
				foreach (ZombieLaneData zombieObj in lane.zombiesInLane) {
					// Occupied slots are tested lane by lane in list order, and the first
					// RectTransform containing the point takes the hit.
					if (zombieObj.zombieObj != null && RectTransformUtility.RectangleContainsScreenPoint (zombieObj.zombieObj.GetComponent<RectTransform> (), pos, view.VBCamera)) {
						ZombieView zombieView = zombieObj.zombieObj.GetComponent<ZombieView> ();
						// Moves the hit point 30 units along the zombie's facing for the hit
						// animation, e.g. direction -1 at x 500 gives 470.
						pos.x += zombieView.currentDirection * 30.0f;
						ClickData clickData = new ClickData (zombieView._Id, pos);
						playHitAnimation.Dispatch (clickData);
						OnZombieClicked (zombieView._Id);
						return;
					}
				}
			}
			// A click on no zombie is a miss: the pumpkin shot and hit animation get null ids, and
			// OnZombieClicked(null) counts it.
			pumpkinShot.Dispatch (null);
			ClickData missedClick = new ClickData (null, pos);
			playHitAnimation.Dispatch (missedClick);
			OnZombieClicked (null);

		}

		/// <summary>
		/// Takes the next queued type, picks a slot, registers the zombie with the model, then
		/// signals the view to spawn it.
		/// </summary>
		void AddZombieToStage()
		{
			ZombieType type = metaGameModel.GetNextInQueue ();
			SpawnId spawnId = GetFreeSpawnPosition ();
			ZombieOnStage zombieOnStage = metaGameModel.AddZombieToStageList (type, spawnId);
			spawnZombie.Dispatch (zombieOnStage);
		}

		/// <summary>
		/// Prefers the emptiest lane: it looks for a lane holding 0 zombies, then 1, then 2, and
		/// uses the first empty slot of the first match. For example, lane counts [2,1,1] pick the
		/// second lane. It returns null when every lane holds 3 or more.
		/// </summary>
		SpawnId GetFreeSpawnPosition()
		{
			LaneView lane = null;
			int maxMissed = 3;
			for (int missed = 0; missed < maxMissed; missed++)
			{
				lane = view.lanes.Find (l => l.zombieCountInLane == missed);
				if (lane != null) {
					int posId = lane.zombiesInLane.Find (x => x.zombieObj == null).Id.posId;
					return new SpawnId (lane.laneId, posId);
				}
			}
			return null;
		}

		void SpawnNextZombie()
		{
			// With an empty queue, nothing spawns.
			if (metaGameModel.zombiesInQueue.Count != 0) {
				AddZombieToStage ();
			}
		}

		/// <summary>
		/// Spawn pacing state; elapsedTime accumulates only while the timer is active.
		/// </summary>
		private bool isSpawnTimerActive;
		private float elapsedTime;
		void Update()
		{
			try
			{
				if (isSpawnTimerActive)
				{
					elapsedTime += Time.deltaTime;
					// Fires on the first frame past the interval and spawns one zombie.
					// StopSpawnTimer must come first because StartSpawnTimer does nothing while
					// the timer is active. The timer restarts only while the stage is below
					// maxSpawnCount and the queue is not empty.
					if (elapsedTime > metaGameModel.currentWave.spawnIntervalInSec)
					{
						StopSpawnTimer();
						SpawnNextZombie();

						if (metaGameModel.zombiesOnStage.Count < metaGameModel.currentWave.maxSpawnCount && metaGameModel.zombiesInQueue.Count != 0)
						{
							StartSpawnTimer();
						}
					}
				}
			}
			catch (Exception e)
			{
				// Errors are logged and that frame's spawn work is dropped.
				VBLog.LogHandledException(new LogException("[ZombieLevelMediator]: Update: Error",e));
			}
		}

		void StartSpawnTimer()
		{
			// Calling this while the timer runs leaves elapsedTime alone, so several kills in a
			// row do not push the next spawn back.
			if (!isSpawnTimerActive)
			{
				elapsedTime = 0f;
				isSpawnTimerActive = true;
			}
		}

		void StopSpawnTimer()
		{
			isSpawnTimerActive = false;
			elapsedTime = 0;
		}

		public void OnInitializeZombieLevel()
		{
			// Stops any running timer so a re-shown level starts its pacing fresh.
			StopSpawnTimer();
			if (!metaGameModel.isMetaGameComplete)
			{
				// An empty stage is filled at once, up to maxSpawnCount or the queue size, e.g.
				// max 3 with 2 queued spawns 2; this branch starts no timer.
				if (metaGameModel.zombiesOnStage.Count == 0)
				{
					for (int index = 0 ; index < metaGameModel.currentWave.maxSpawnCount; index++ )
					{
						if (metaGameModel.zombiesInQueue.Count != 0)
						{
							AddZombieToStage ();
						}
					}
				}
				else
				{
					// Zombies already saved on stage are re-spawned in place, and the timer starts
					// only if there is room and zombies are queued.
					foreach (ZombieOnStage zombie in metaGameModel.zombiesOnStage)
					{
						spawnZombie.Dispatch (zombie);
					}
					if(metaGameModel.zombiesOnStage.Count < metaGameModel.currentWave.maxSpawnCount && metaGameModel.zombiesInQueue.Count != 0)
					{
						StartSpawnTimer();
					}
				}
			}
			// Dispatched in every case, including when the meta game is already complete.
			onLevelReady.Dispatch();
		}

		bool DoesUserHaveEnoughCollectibles()
		{
			return collectionsModel.GetCollectiblesCount () >= 1;
		}

		void OnZombieClicked(SpawnId id)
		{
			MetagameZombieModel meta = metaGameModel;
			// Without a collectible, the model is left unchanged and OnPumpkinShotComplete is not
			// sent, although OnClick has already played the hit animation.
			if (DoesUserHaveEnoughCollectibles())
			{

				// The shot is charged before the hit or miss is resolved.
				collectionsModel.RemoveCollectible(1, 1);
				if (id == null)
				{
					// A miss counts toward pumpkinMissCount and ends the streak; RewardKillStreak
					// pays any earned award and resets the streak to zero.
					meta.pumpkinMissCount = meta.pumpkinMissCount+1;
					RewardKillStreak();
					
				}
				else
				{
					ZombieOnStage zombie = metaGameModel.GetZombieOnStage (id);
					if (zombie != null)
					{
						// The zombie's own mediator receives the new health and either refreshes
						// the meter or, at zero, plays the death animation.
						zombie.health--;
						updateZombieHealth.Dispatch (zombie.spawnId, zombie.health);
						// Zombie types flagged cancelSquashStreak end the current streak on every
						// hit.
						if (metaGameModel.GetZombieOfType(zombie.type).cancelSquashStreak)
						{
							RewardKillStreak();
						}
						if (zombie.health == 0)
						{
							// A kill extends the streak. When the model reports the maximum
							// eligible streak, it is paid out at once, which also resets it.
							meta.currentStreakCount = meta.currentStreakCount+1;
							if(metaGameModel.IsMaxEligibleKillStreak())
							{
								RewardKillStreak ();
							}
							// The kill is recorded here directly, not through the killZombie
							// signal that the zombie's mediator sends afterwards.
							OnZombieKilled(zombie);

						}
					}
				}

				OnPumpkinShotComplete.Dispatch();
			}
		}



		/// <summary>
		/// The wave ends only when zombiesKilledInWave exactly equals totalEnemiesToKill. Otherwise
		/// the spawn timer restarts if zombies remain queued.
		/// </summary>
		public void OnZombieKilled(ZombieOnStage zombie, bool selfDestruct = false)
		{
			metaGameModel.RemoveZombieOnStage (zombie.spawnId, selfDestruct);
			Debug.Log ("zombiesKilledInWave = "+ metaGameModel.zombiesKilledInWave);
			if (metaGameModel.zombiesKilledInWave == metaGameModel.currentWave.totalEnemiesToKill) {
				// Clearing the stage and queue first means no further spawns happen after the
				// completion signal.
				ResetLevel ();
				onLevelComplete.Dispatch ();
			}
			else{
				if (metaGameModel.zombiesInQueue.Count != 0) {
					StartSpawnTimer ();
				}
				
			}
		}

		/// <summary>
		/// Receives the killZombie signal and acts only on self-destructs, such as a trap timing
		/// out. Normal kills are already handled in OnZombieClicked before the zombie's mediator
		/// dispatches killZombie with false.
		/// </summary>
		void OnZombieKilled(SpawnId id, bool selfDestruct)
		{
			if (selfDestruct)
			{
				ZombieOnStage zombie = metaGameModel.GetZombieOnStage (id);
				OnZombieKilled(zombie, true);
			}

		}

		void RewardKillStreak()
		{
			// The model decides the award for the current streak; a null result means nothing is
			// paid.
			KillStreakData reward = metaGameModel.GetKillStreakAward ();
			if (reward != null) {
				metaGameModel.UpdateKillStreakAward (reward);
				// A popup appears only when the fanfare table has text for the award's killCount,
				// with the award amount formatted into that text.
				if (MetagameShooterConstants.KILL_STREAK_FANFARE.ContainsKey (reward.killCount)) {
					string popUpText = string.Format (MetagameShooterConstants.KILL_STREAK_FANFARE [reward.killCount], reward.award);
					playKillStreakAnimation.Dispatch (popUpText);
				}
			}
			// The streak resets to zero whether or not an award was given.
			metaGameModel.currentStreakCount = 0;
		}

		void ResetLevel()
		{
			metaGameModel.zombiesOnStage.Clear ();
			metaGameModel.zombiesInQueue.Clear ();
		}

		public override void Cleanup()
		{
			// Removes the same three listeners that OnInit added; failures are logged rather than
			// thrown.
			try
			{
				base.Cleanup();
				killZombie.RemoveListener(OnZombieKilled);
				showZombieLevel.RemoveListener(OnInitializeZombieLevel);
				onClickSignal.RemoveListener(OnClick);
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[ZombieLevelMediator]: Cleanup: Error",e));
			}
		}

		ZombieLevelView _view;
	}
}
