/*
 * Wires one map screen group to the shared MetagameCollection1Model: the view is initialised
 * first, then given the model that its single-page update reads.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class MapLocationGroupMediator : VBSceneMediator
    {
        private MapLocationGroupView _view;
        [Inject] public new MapLocationGroupView view {get { return _view; } set { _view = value; base.view = _view;}}
        [Inject] public MetagameCollection1Model metaModel{get;set;}

       
        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.metaModel = metaModel;
        }


    }
}
