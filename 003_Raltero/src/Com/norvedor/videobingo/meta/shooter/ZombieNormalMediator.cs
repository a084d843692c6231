/*
 * ZombieMediator for normal zombies that narrows the injected view to ZombieNormalView and
 * inherits all behaviour.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieNormalMediator : ZombieMediator
	{
		[Inject]
		public new ZombieNormalView view
		{
			get { return _view; }
			set { _view = value; base.view = _view; }
		}

		public override void OnInit()
		{
			base.OnInit();
		}
		ZombieNormalView _view;
	}
}
