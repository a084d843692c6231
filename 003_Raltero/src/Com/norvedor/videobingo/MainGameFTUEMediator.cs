/*
 * Passes the injected TimeManager to the main-game tutorial view so that its timer actions can
 * schedule ShowNext. The view is injected as optional, so resolution does not fail when no
 * MainGameFTUEView is bound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
	public class MainGameFTUEMediator : FTUEDialogMediator
	{
		private MainGameFTUEView _view;
		[Inject(Optional = true)]
		public MainGameFTUEView view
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
		private TimeManager timeManager;

		public override void OnRegister()
		{
			base.OnRegister();

		}

		public override void OnInit()
		{
			base.OnInit();
			view.timeManager = timeManager;
		}
	}
}
