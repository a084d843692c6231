/*
 * Trap zombie mediator that pops the zombie in on init and hides it once its type's disappear time
 * has passed. In self-destruct mode, the default, hiding removes the zombie through killZombie
 * with selfDestruct true. Otherwise it stays hidden for a random 3–4 second delay and then pops
 * back in.
 */
using System.Collections;
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieTrapMediator : ZombieMediator
	{
		[Inject]
		public new ZombieTrapView view
		{
			get { return _view; }
			set { _view = value; base.view = _view; }
		}

		private ZombieTrapView _view;
		/// <summary>
		/// The GUID suffix makes the manager name unique, so Cleanup stops only this zombie's
		/// coroutines.
		/// </summary>
		private readonly string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.shooter.ZombieTrapMediator" + System.Guid.NewGuid().ToString("N");
		private bool isVisible;
		private float showTimer;
		private float respawnTimer;
		public bool selfDestructMode = true;
		private float respawnTime = 2f;//in Seconds
		public override void OnInit()
		{
			base.OnInit();
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowZombie(true));
		}

		public override void Cleanup()
		{
			base.Cleanup();
			CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
		}

		protected override void InitZombie()
		{
			base.InitZombie();
		}

		protected override void UpdateMovement()
		{
			// While hidden with self-destruct off, only the respawn clock runs and the zombie does
			// not move.
			if (!selfDestructMode && !isVisible)
			{
				CheckRespawnTime();
				return;
			}
			
			CheckTrapZombieLifetime();
			base.UpdateMovement();
		}

		IEnumerator ShowZombie(bool show)
		{
			// With a panel animation, visibility changes one second after the animation starts;
			// without one, it changes immediately.
			if (view.panelAnim != null)
			{
				view.panelAnim.Play(show ? "PopIn" : "PopOut");
				yield return new WaitForSeconds(1f);
			}
			isVisible = show;
			if (selfDestructMode && !show)
			{
				SelfDestruct();
			}
		}

		void CheckTrapZombieLifetime()
		{
			showTimer += Time.deltaTime;
			// Movement stops at once through isVisible, and the next respawn delay is drawn before
			// the hide plays.
			if (showTimer > zombieData.disappearTimerInSec)
			{
				isVisible = false;
				SetRespawnTime();
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowZombie(false));
				showTimer = 0;
			}
		}

		void SelfDestruct()
		{
			Reset();
			killZombie.Dispatch(view._Id, true);
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, view.SelfDestruct());
		}

		void CheckRespawnTime()
		{
			respawnTimer += Time.deltaTime;
			if (respawnTimer > respawnTime)
			{
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowZombie(true));
				respawnTimer = 0;
			}
		}

		void SetRespawnTime()
		{
			respawnTime = (float)MetaUtility.RandDoubleInRange(3f, 4f);
		}
	}
}
