/*
 * Gives the daub tutorial view its swipe toggle signal before InitView. When the tutorial unloads,
 * it starts the swipe tutorial with the model's main-game swipe data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
	public class MainGameDaubFTUEMediator : MainGameFTUEMediator
	{
		private MainGameDaubFTUEView _view;
		[Inject]
		public MainGameDaubFTUEView view
		{
			set
			{
				_view = value;
				base.view = _view;
			}
			get
			{
				return _view;
			}
		}

		[Inject]
		public FTUEDataModel ftueModel { set; get; }

		[Inject]
		public ShowMainGameSwipeFTUE showMainGameSwipeFTUE { set; get; }

		[Inject]
		public ToggleSwipe toggleSwipe { set; get; }

		public override void OnInit()
		{
			base.OnInit();
			view.toggleSwipe = toggleSwipe;
			view.InitView();
		}

		protected override void OnUnload()
		{
			base.OnUnload();
			// Dispatched after the base unload, which chains the daub tutorial into the swipe
			// tutorial.
			showMainGameSwipeFTUE.Dispatch(ftueModel.GetMaingameSwipeData());
		}
	}
}
