/*
 * Links one PlotFillBucketItemView to MetaPlotFillModel. On init it initializes the view and
 * subscribes to the view's bucket signal, writing each reported count and required value into the
 * model under the view's TileType. Cleanup removes the listener, logs any error, and always runs
 * the base cleanup.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillBucketItemMediator : VBSceneMediator
    {
        private PlotFillBucketItemView _view;

        [Inject]
        public new PlotFillBucketItemView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaPlotFillModel metaPlotFillModel { get; set; }

        public override void OnInit()
        {
            base.OnInit();

            view.InitView();
            view.UpdateBucketItemSignal.AddListener(UpdateBucketItemData);
        }

        public void UpdateBucketItemData(BucketData bucketData)
        {
            // The model ignores types that InitializeBucketData did not add.
            metaPlotFillModel.UpdateBucketDataForType(view.TileType, bucketData.count, bucketData.required);
        }

        public override void Cleanup()
        {
            try
            {
                view.UpdateBucketItemSignal.RemoveListener(UpdateBucketItemData);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException(" [PlotFillBucketItemMediator]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
