/*
 * Records the player's yes or no answer to the free-round offer on PlayerModel and closes the
 * popup through the dialog manager. When the popup unloads, the mediator dispatches
 * FreeRoundOptionSelectedSignal, so listeners are told after either button.
 */
using System;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class FreeRoundStartFTUEMediator : DialogSceneViewMediator
    {
	    private FreeRoundStartFTUEView _view;
		
		[Inject]
		public FreeRoundStartFTUEView view
		{	
			set { 
				_view = value;
				base.view = _view;
			}
			get { return _view; }
		}
		
		[Inject]
		public PlayerModel playerModel { set; get; }
		
		[Inject]
		public FreeRoundOptionSelectedSignal freeRoundOptionSelectedSignal { set; get; }

		[Inject] 
		private DialogManager dialogManager;

		public override void OnInit()
		{
			base.OnInit();
			// Listeners are attached only when both buttons are assigned, and Cleanup removes them
			// under the same check.
			if (view.YesBtn != null && view.NoBtn != null)
			{
				view.YesBtn.onClick.AddListener(OnFreeRoundSelected);
				view.NoBtn.onClick.AddListener(OnFreeRoundUnselected);
			}
		}

		protected override void OnUnload()
		{
			base.OnUnload();
			// Fires on every unload, after the base unload, whichever button was used.
			freeRoundOptionSelectedSignal.Dispatch();
		}

		private void OnFreeRoundSelected()
		{
			playerModel.IsFreeRoundSelected = true;
			RemovePopup();
		}
		
		private void OnFreeRoundUnselected()
		{
			playerModel.IsFreeRoundSelected = false;
			RemovePopup();
		}

		public void RemovePopup()
		{
			dialogManager.RemoveCurrent();
		}

		public override void Cleanup()
		{
			try
			{
				if (view.YesBtn != null && view.NoBtn != null)
				{
					view.YesBtn.onClick.RemoveListener(OnFreeRoundSelected);
					view.NoBtn.onClick.RemoveListener(OnFreeRoundUnselected);
				}
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[FreeRoundStartFTUEMediator]: Cleanup: Error", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
    }
}
