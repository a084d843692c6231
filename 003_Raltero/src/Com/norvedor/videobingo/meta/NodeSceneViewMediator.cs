/*
 * Binds a NodeSceneView to the base scene mediator and initializes the view when the mediator
 * initializes.
 */
namespace com.norvedor.videobingo.meta
{
	public class NodeSceneViewMediator : VBSceneMediator
	{
		NodeSceneView _view;
		public new NodeSceneView view 
		{
			get
			{
				return _view;
			}
			set 
			{
				_view = value;
				// Also assigns the base property, so base-class code sees the same view instance
				// that this hiding property returns.
				base.view = _view;
			}
		}

		public override void OnInit ()
		{
			base.OnInit ();
			view.InitView();
		}
	}
}
