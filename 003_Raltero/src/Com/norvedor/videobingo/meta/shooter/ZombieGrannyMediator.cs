/*
 * Granny zombie mediator: only narrows the injected view to ZombieGrannyView and keeps
 * ZombieMediator's behaviour.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieGrannyMediator : ZombieMediator
	{
		private ZombieGrannyView _view;
		[Inject]
		public ZombieGrannyView view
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
