/*
 * Brute zombie mediator: only narrows the injected view to ZombieBruteView and keeps
 * ZombieMediator's behaviour.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieBruteMediator : ZombieMediator
	{
		private ZombieBruteView _view;
		[Inject]
		public ZombieBruteView view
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

		//attributes end
		
		public override void OnInit()
		{
			base.OnInit();
		}
	}
}
