/*
 * Fast zombie mediator: only narrows the injected view to ZombieFastView and keeps
 * ZombieMediator's behaviour.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieFastMediator : ZombieMediator
	{
		private ZombieFastView _view;
		[Inject]
		public ZombieFastView view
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
