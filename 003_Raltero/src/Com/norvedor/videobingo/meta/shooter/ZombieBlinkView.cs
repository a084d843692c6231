/*
 * Blink zombie view: reports type BLINK and movement TELEPORT and adds nothing to ZombieView's
 * setup.
 */
using UnityEngine;
using Spine.Unity;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieBlinkView : ZombieView
	{
		public override bool InitView()
		{
			return base.InitView();
		}

		public override ZombieType Type()
		{
			return ZombieType.BLINK;
		}

		public override MovementType Movement()
		{
			return MovementType.TELEPORT;
		}
	}
}
