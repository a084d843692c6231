/*
 * Mediates the path-finder cell view, which collects and initialises its cells on init.
 */
using Zenject;

namespace com.norvedor.videobingo
{
	public class PathFinderCellsViewMediator : VBMediator
	{
		private PathFinderCellsView _view;
		
		[Inject]
		public PathFinderCellsView view
		{
			get => _view;
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		public override void OnInit()
		{
			base.OnInit();
			
			view.InitView();
			
		}

	}
}
