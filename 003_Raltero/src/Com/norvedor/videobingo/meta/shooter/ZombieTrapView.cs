/*
 * Trap zombie view (type TRAP, WALKING) with a pop-in/out panel Animation. SelfDestruct waits 0.4
 * s and then signals completion without running the health meter death sequence.
 */
using System;
using System.Collections;
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieTrapView : ZombieView
	{
		public Animation panelAnim;
		public override void Cleanup()
		{
			panelAnim = null;
			base.Cleanup();
		}

		public override bool InitView()
		{
			return base.InitView();
		}

		public override ZombieType Type() 
		{ 
			return ZombieType.TRAP;
		}

		public override MovementType Movement() 
		{ 
			return MovementType.WALKING;
		}

		public IEnumerator SelfDestruct()
		{
			yield return new WaitForSeconds(0.4f);
			playDeadAnimCompleteSignal.Dispatch();
		}
	}
}
