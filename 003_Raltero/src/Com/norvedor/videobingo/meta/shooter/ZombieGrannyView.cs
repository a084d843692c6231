/*
 * Granny zombie view: reports type GRANNY and movement WALKING and adds nothing to ZombieView's
 * setup.
 */
using UnityEngine;
using Spine.Unity;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieGrannyView : ZombieView
	{
		public override bool InitView()
		{
			return base.InitView();
		}

		public override ZombieType Type()
		{
			return  ZombieType.GRANNY;
		}
		
		public override MovementType Movement()
		{
			return MovementType.WALKING;
		}
	}
}
