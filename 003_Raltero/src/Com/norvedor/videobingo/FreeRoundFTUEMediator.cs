/*
 * Waits for the ShowFreeRoundFTUE signal and answers it by requesting the view's start-free-round
 * popup through ShowDialogSignal, with an empty DialogVO.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
    public class FreeRoundFTUEMediator : VBSceneMediator
    {
		private FreeRoundFTUEView _view;
		
		[Inject]
		public FreeRoundFTUEView view
		{	
			set { 
				_view = value;
				base.view = _view;
			}
			get { return _view; }
		}
		
		[Inject]
		public ShowDialogSignal showDialogSignal{get;set;}
		
		[Inject]
		public ShowFreeRoundFTUE showFreeRoundFTUE{get;set;}

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			showFreeRoundFTUE.AddListener(ShowPopupsForScreen);
		}

		private void ShowPopupsForScreen()
		{
			showDialogSignal.Dispatch(new DialogVO(),view.StartFreeRoundPopup);
		}

		public override void Cleanup()
		{
			// Removing the listener is wrapped so that a failure is only logged, and the finally
			// block still runs base.Cleanup.
			try
			{
				showFreeRoundFTUE.RemoveListener(ShowPopupsForScreen);
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[FreeRoundFTUEMediator]: Cleanup: Error", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
    }
}
