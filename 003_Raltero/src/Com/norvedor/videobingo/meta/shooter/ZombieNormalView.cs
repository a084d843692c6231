/*
 * Zombie view reporting type NORMAL and WALKING movement, using ZombieView's setup and health
 * meter unchanged.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieNormalView : ZombieView
	{
		public override bool InitView()
		{
			return base.InitView();
		}
		public override ZombieType Type() 
		{ 
			return ZombieType.NORMAL;
		}

		public override MovementType Movement() 
		{ 
			return MovementType.WALKING;
		}
	}
}
