/*
 * Popup view that is shown or hidden by activating its own GameObject. Its mediator compares
 * ftueId with requested ids, and Cleanup unloads unused assets before base cleanup.
 */
using UnityEngine;
using com.norvedor.videobingo.constants;
using System;
using UnityEngine.UI;


namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillFtuePopupView : VBSceneView
	{
		public UnityEngine.UI.Button okButton;
		public int ftueId;

		public override bool InitView()
		{
			base.InitView();
			return true;
		}

		internal void ShowFtuePopUp()
		{
			gameObject.SetActive (true);
		}

		internal void HideFtuePopUp()
		{
			gameObject.SetActive (false);
		}

		public override void Cleanup()
		{
			try
			{
				Resources.UnloadUnusedAssets ();
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[PlotFillFtuePopupView]: Cleanup: Error : ", e));
			}
			finally
			{
				base.Cleanup();
			}
		}

	}
}
