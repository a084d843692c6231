/*
 * Holds the row of plot views for the plot-fill board and the state they share during a farm run:
 * the current stage and how many plot completions have been counted. PlotFillLayoutMediator sets
 * the stage, reaches plots through the indexer and increments the counter, which InitView zeroes
 * first.
 */
using com.norvedor.videobingo.constants;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillLayoutView : VBSceneView
	{
        public enum FarmAnimSequence
        {
            None, Harvest, Watering, CropGrow, BasketFull
            
        }
		public List<PlotFillFarmView> PlotViews;
		public FarmAnimSequence farmAnimSequence{get;set;}
		/// <summary>
		/// Counts plot completion reports during a run; the layout mediator compares it with its
		/// threshold and resets it.
		/// </summary>
		public int plotAnimationCompleteCount{get;set;}

		public override bool InitView()
		{
			base.InitView();
			plotAnimationCompleteCount = 0;
			return true;
		}

		public void InitItemViews()
		{
			for (int i = 0; i < PlotViews.Count; i++)
			{
				PlotViews[i].ResetItem();
			}
		}

		/// <summary>
		/// The index is a position in PlotViews, so an out-of-range index throws from the list.
		/// </summary>
		public PlotFillFarmView this[int index]
		{
			get
			{
				return PlotViews[index];
			}
		}


        //-----------------------------------------------------------------------------
        // Cleanup and Destroy
        //-----------------------------------------------------------------------------

        public override void Cleanup()
        {
            try
            {
				PlotViews = null;
                UnityEngine.Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillLayoutView]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
	}
}
