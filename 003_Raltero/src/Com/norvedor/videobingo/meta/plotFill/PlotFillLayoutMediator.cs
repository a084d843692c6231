/*
 * Connects level events to the row of plots. A new level resets the plot views, and each
 * tap-result update assigns item types to plots by index from the model. A farm run starts each
 * plot's animation three seconds apart, and plots report back through farmAnimCompleteSignal. Once
 * five reports arrive after a harvest run, the award step starts on each plot 1.5 seconds apart.
 * The report count lives on the layout view and is reset after each batch of five.
 */
using com.norvedor.videobingo.constants;
using System.Collections;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillLayoutMediator : VBSceneMediator
	{
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.plotFill.PlotFillLayoutMediator";

		private PlotFillLayoutView _view;

        [Inject]
		public PlotFillLayoutView view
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
		public MetaPlotFillAssets assetManager { get; set; }
		[Inject]
		public MetaPlotFillModel plotFillModel {get;set;}
		[Inject]
		public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }
		[Inject]
		public OnUpdateLevelSignal onUpdateLevelSignal { get; set; }

		[Inject]
		public StartFarmAnimSignal startFarmAnimSignal { get; set; }
		[Inject]
		public FarmAnimCompleteSignal farmAnimCompleteSignal { get; set; }

        public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			onLoadNewLevelSignal.AddListener(OnLoadLevel);
			onUpdateLevelSignal.AddListener (OnUpdateTapResult);
			startFarmAnimSignal.AddListener(FarmAnimationForPlots);
			farmAnimCompleteSignal.AddListener(OnFarmAnimationComplete);
		}

		private void OnLoadLevel()
		{
			view.InitItemViews ();
		}

		public void OnUpdateTapResult() 
		{
			UnityEngine.Debug.LogWarning("LAYOUT    ::::   OnUpdateTapResult()");
            SetLayoutTypes ();
		}

		private void SetLayoutTypes()
		{
			// Nothing is assigned until the model holds a plot result; each key of
			// currentPlotTypes is used as an index into PlotViews.
			if (plotFillModel.currentPlotResult != null)
			{
				foreach (KeyValuePair<int, E_META_ITEM_TYPE> _tap in plotFillModel.currentPlotTypes)
				{
					view[_tap.Key].InitItem (_tap.Value);
				}
			}
		}


		public void FarmAnimationForPlots()
		{
			// The stage is stored on the layout view so OnFarmAnimationComplete knows which run
			// finished.
			view.farmAnimSequence = PlotFillLayoutView.FarmAnimSequence.Harvest;
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StartFarmAnimForPlotsWithInterval());
		}

		IEnumerator StartFarmAnimForPlotsWithInterval()
		{
			for (int i = 0; i < view.PlotViews.Count; i++)
			{
				// Example: with four plots, the starts fall at 0, 3, 6 and 9 seconds.
				view.PlotViews[i].StartFarmAnim(view.farmAnimSequence);
				yield return new UnityEngine.WaitForSeconds(3f);
			}
		}
		public void OnFarmAnimationComplete()
		{
			view.plotAnimationCompleteCount++;
			// Only the fifth report triggers the next step; earlier reports only increment the
			// counter, which is reset after the switch whatever the stage.
			if (view.plotAnimationCompleteCount == 5)
			{
				switch (view.farmAnimSequence)
				{
					case PlotFillLayoutView.FarmAnimSequence.Harvest:
						// Setting None before starting the award coroutine means a later fifth
						// report no longer matches Harvest and starts nothing.
						view.farmAnimSequence = PlotFillLayoutView.FarmAnimSequence.None;
						CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowFlyAnimForPlotsWithInterval());
						break;
				}
				view.plotAnimationCompleteCount = 0;
			}
		}

		IEnumerator ShowFlyAnimForPlotsWithInterval()
		{
			for (int i = 0; i < view.PlotViews.Count; i++)
			{
				view.PlotViews[i].ShowPlotAward();
				yield return new UnityEngine.WaitForSeconds(1.5f);
			}
		}

        //-----------------------------------------------------------------------------
        // Cleanup
        //-----------------------------------------------------------------------------

        public override void Cleanup()
        {
            try
            {
				farmAnimCompleteSignal.RemoveListener(OnFarmAnimationComplete);
				startFarmAnimSignal.RemoveListener(FarmAnimationForPlots);
				onLoadNewLevelSignal.RemoveListener(OnLoadLevel);
				onUpdateLevelSignal.RemoveListener(OnUpdateTapResult);
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillLayoutMediator]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
	}
}
