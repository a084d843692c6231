/*
 * Fills the race reward dialog with its VO's level award when the dialog shows. The close button
 * removes the current dialog through dialogManager. Hiding dispatches rewardPanelClosed, which
 * RaceGameMediator waits on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceLevelRewardMediator : DialogSceneViewMediator
	{
		[Inject]
		DialogManager dialogManager;

		private RaceLevelRewardView _view;
		[Inject]
		public RaceLevelRewardView view { get { return _view; } set { _view = value; base.view = _view; } }
		[Inject]
		public RaceRewardPanelClosedSignal rewardPanelClosed { get; set; }

		public override void OnInit()
		{
			base.OnInit ();

			view.InitView ();

			view.BtnClose.onClick.AddListener (OnClose);
		}

		protected override void OnShow ()
		{
			// The VO is attached to the view by the dialog system before OnShow; the award is
			// written before base.OnShow makes the dialog visible.
			MetaRaceRewardVO vo = view.vo as MetaRaceRewardVO;
			OnShowRewardPanel (vo);
			base.OnShow ();
		}

		private void OnShowRewardPanel(MetaRaceRewardVO vo)
		{
			view.SetAwardText (vo.LevelAward);
		}

		private void OnClose()
		{
			dialogManager.RemoveCurrent ();
		}

		protected override void OnHide ()
		{
			rewardPanelClosed.Dispatch ();
		}

		/// <summary>
		/// The finally block runs base.Cleanup even if listener removal fails.
		/// </summary>
		public override void Cleanup()
		{
			try {
				view.BtnClose.onClick.RemoveListener (OnClose);
			} catch (Exception e) {
				VBLog.LogHandledException (new LogException (
					$"[PlotFillLevelRewardMediator]: Cleanup: Error : ", e));
			} finally {
				base.Cleanup ();
			}
		}
	}
}
