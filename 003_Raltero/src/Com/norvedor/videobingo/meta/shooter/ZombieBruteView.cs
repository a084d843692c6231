/*
 * Brute zombie view: reports type BRUTE and movement WALKING and adds nothing to ZombieView's
 * setup.
 */
using UnityEngine;
using Spine.Unity;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieBruteView : ZombieView
	{
		public override bool InitView()
		{
			return base.InitView();
		}

		public override ZombieType Type()
		{
			return  ZombieType.BRUTE;
		}

		public override MovementType Movement()
		{
			return MovementType.WALKING;
		}
	}
}
