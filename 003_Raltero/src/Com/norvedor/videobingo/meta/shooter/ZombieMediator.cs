/*
 * Per-zombie mediator that links a ZombieView to the shared MetagameZombieModel. When the view
 * raises initZombieSignal, InitZombie loads the type data and stage record, draws the health
 * meter, subscribes to health updates and starts movement. Update then walks the zombie back and
 * forth between the view's end markers. When this zombie's health reaches zero, it stops, plays
 * the death animation and dispatches killZombie with selfDestruct false. After the death
 * animation, the GameObject returns to the asset pool.
 */
using System;
using UnityEngine;
using Zenject;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieMediator : VBMediator
	{
		[Inject]
		public ZombieView view
		{
			get { return _view; }
			set { _view = value; base.view = _view; }
		}

		[Inject]
		public UpdateZombieHealth updateHeath{ get; set; }

		[Inject]
		public MetagameZombieModel metaGameModel{ get; set; }

		[Inject]
		public MetagameAssets assetManager{ get; set; }

		[Inject]
		public KillZombie killZombie{ get; set; }

		protected bool isPaused;
		/// <summary>
		/// The setter mirrors the value into the view, so the level mediator's click offset sees
		/// the current facing.
		/// </summary>
		protected int direction { get { return currentDirection;} set { currentDirection = value; view.currentDirection = currentDirection; } }

		/// <summary>
		/// Gates movement in Update: InitZombie sets it and Reset clears it.
		/// </summary>
		public bool startMovement;
		protected ZombieData zombieData;
		protected ZombieOnStage zombieStageData;
		private int currentDirection;
		private ZombieView _view;


		public override void OnInit()
		{
			base.OnInit();
			// InitView creates the view's signals, so it must run before the listeners below are
			// added.
			view.InitView();
			view.initZombieSignal.AddListener(InitZombie);
			view.playDeadAnimCompleteSignal.AddListener(OnPlayDeadAnimComplete);
		}

		protected virtual void InitZombie()
		{
			// The view's Type and _Id must already be set, and the model must hold a stage record
			// for that id.
			zombieData = metaGameModel.GetZombieOfType(view.Type());
			zombieStageData = metaGameModel.GetZombieOnStage (view._Id);
			view.fullHealth = zombieData.shootsToKill;
			view.UpdateHealth(zombieStageData.health, zombieData.shootsToKill);
			updateHeath.AddListener(UpdateHealth);
			// Views return to the pool and are reused, so the flip from an earlier zombie is
			// cleared first.
			view.zombieAnim.transform.localRotation = Quaternion.Euler(Vector3.zero);
			direction = zombieStageData.direction;
			// The sprite is flipped 180 degrees on Y when the facing differs from the natural one;
			// with the default natural -1, a zombie spawned with direction 1 is flipped.
			if (direction != view._naturalDirection)
			{
				view.zombieAnim.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			}
			startMovement = true;
		}


		private void UpdateHealth(SpawnId id, int health)
		{
			// Health updates go to every zombie, so only the one whose SpawnId compares equal
			// reacts.
			if (id.CompareTo(view._Id) == 0)
			{
				if (health != 0)
				{
					view.UpdateHealth(health, zombieData.shootsToKill);
				}
				else
				{
					// Reset stops movement and unsubscribes before the death plays, so no later
					// health updates reach this zombie.
					Reset();
					view.PlayDead();
					killZombie.Dispatch(view._Id,false);
				}
			}
		}

		private void OnPlayDeadAnimComplete()
		{
			// Returns the object to the pool instead of destroying it, which is why InitZombie
			// resets rotation.
			assetManager.PooledAssets.ReclaimInstance(view.gameObject);
		}

		protected virtual void Reset()
		{
			startMovement = false;
			updateHeath.RemoveListener(UpdateHealth);
		}

		public void PauseMovements()
		{
			isPaused = true;
		}

		public void ResumeMovements()
		{
			isPaused = false;
		}

		protected override void OnPauseView()
		{
			base.OnPauseView();
		}

		protected override void OnResumeView()
		{
			base.OnResumeView();
		}


		void Update()
		{
			// Pausing takes priority over startMovement.
			if (isPaused)
				return;
			if (startMovement)
			{
				UpdateMovement();
			}
		}

		protected virtual void CancelUpdateMovement()
		{
		}

		protected virtual void UpdateMovement()
		{
			try
			{
				if (this.zombieData == null)
				{
					VBLog.LogHandledException(new LogException("[ZombieMediator]: UpdateMovement, zombieData is null"));
					return;
				}

				if (view.zombieAnim == null)
				{
					VBLog.LogHandledException(new LogException("[ZombieMediator]: UpdateMovement, view.zombieAnim is null"));
					return;
				}
				Vector2 pos;
				pos = new Vector2();
				// The step is direction × moveSpeed × deltaTime × 0.5, e.g. -1 × 100 × 0.02 × 0.5
				// = -1 unit this frame.
				pos.x = (direction * zombieData.moveSpeed * Time.deltaTime) * 0.5f;
				// World x is compared against each marker's local x. The step was computed before
				// the turn, so the frame that flips still moves one step outward.
				if(direction > 0 && transform.position.x >= view._RightEndMarker.localPosition.x)
				{
					direction = -1;
					view.zombieAnim.transform.localRotation = Quaternion.Euler(direction == view._naturalDirection ? Vector3.zero : new Vector3(0f, 180f, 0f));
				}
				else if(direction < 0 && transform.position.x <= view._LeftEndMarker.localPosition.x)
				{
					direction = 1;
					view.zombieAnim.transform.localRotation =  Quaternion.Euler(direction == view._naturalDirection ? Vector3.zero : new Vector3(0f, 180f, 0f));
				}
				
				transform.Translate(pos);
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[ZombieMediator]: UpdateMovement, Error",e));
			}

		}


		public override void Cleanup()
		{
			try
			{
				// The view's listeners are removed before base cleanup; the health listener is
				// removed only by Reset.
				view.initZombieSignal.RemoveListener(InitZombie);
				view.playDeadAnimCompleteSignal.RemoveListener(OnPlayDeadAnimComplete);
				base.Cleanup();
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[ZombieMediator]: Cleanup, Error",e));
			}
		}
	}
}
