/*
 * Hands TimeManager and PlayerModel to the wager-screen tutorial view on register, and forwards
 * the first Play Bingo click to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
	public class WagerScreenFTUEMediator : FTUEDialogMediator
	{
		private WagerScreenFTUEView _view;
		[Inject]
		public WagerScreenFTUEView view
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

		[Inject]
		public OnClickPlayBingo onClickPlayBingo { set; get; }

		[Inject]
		public PlayerModel playerModel { set; get; }

		public override void OnRegister()
		{
			base.OnRegister();
			view.timeManager = timeManager;
			view.playerModel = playerModel;
			onClickPlayBingo.AddListener(OnClickPlayBingo);
		}

		private void OnClickPlayBingo()
		{
			// The listener removes itself, so only the first click reaches the view.
			onClickPlayBingo.RemoveListener(OnClickPlayBingo);
			view.OnClickPlayBingo();
		}
	}
}
