/*
 * Shows and hides one first-time popup. Each popup view carries an ftueId, and OnShowFtue reacts
 * only when showPlotFillFtue requests that id. The OK button hides the popup and dispatches
 * plotFillFtueClosed so the game mediator can request the next one.
 */
using com.norvedor.videobingo.constants;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillFtuePopupMediator : VBSceneMediator
	{
		private PlotFillFtuePopupView _view;

		[Inject]
		public PlotFillFtuePopupView view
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
		[Inject]
		public ShowPlotFillFtue showPlotFillFtue {get;set;}
		[Inject]
		public PlotFillFtueClosed plotFillFtueClosed{get;set;}

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			// Hidden at start; it appears only when its own id is requested.
			view.HideFtuePopUp();

			view.okButton.onClick.AddListener(OnOkButtonClick);
			showPlotFillFtue.AddListener(OnShowFtue);
		}

		public void OnShowFtue(int ftueId){
			if(this.view.ftueId == ftueId){
				this.view.ShowFtuePopUp();
			}
		}

		public void OnOkButtonClick(){
			// The close is reported only while this object is active in the hierarchy.
			if(gameObject.activeInHierarchy){
				plotFillFtueClosed.Dispatch();
				view.HideFtuePopUp();
			}
		}

		public override void Cleanup()
		{
			try
			{
				view.okButton.onClick.RemoveListener(OnOkButtonClick);
				showPlotFillFtue.RemoveListener(OnShowFtue);
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[PlotFillFtuePopupMediator]: Cleanup: Error : ", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
