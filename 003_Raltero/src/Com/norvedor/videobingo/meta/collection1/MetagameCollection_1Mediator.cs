/*
 * Sets up the collection root: loads the view's sprites and materials into the asset manager,
 * initialises the view, and answers its test button by queueing a reward panel.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class MetagameCollection_1Mediator : VBSceneMediator
    {
        private MetagameCollection_1View _view;
        [Inject] public new MetagameCollection_1View view {get { return _view; } set { _view = value; base.view = _view; }}
        [Inject] public MetagameCollectionAssets assetManager {get;set;}
        [Inject] public ShowPuzzleRewardPanel showPuzzReward{get;set;}

        public override void OnInit()
        {
            base.OnInit();
            assetManager.Init(view.AssetList.Sprites);
            assetManager.Init(view.AssetList.Materials);
            view.InitView();
            view.TestSignal.AddListener(OnTestSignal);
        }

        public override void Cleanup()
        {
            view.TestSignal.RemoveListener(OnTestSignal);
            base.Cleanup();
        }

        /// <summary>
        /// Doubles on each press before the 1 s delayed callback reads it, so the first press shows
        /// 8000 coins, the next 16000, and presses within one second share the later value.
        /// </summary>
        long _state = 1;
        private void OnTestSignal()
        {            
            LeanTween.delayedCall(1f,()=>{
                var coins = 4000 * _state;
                var vo = new PuzzleCompletePanelVO();
                vo.id = 0;
                vo.message = $"You wonnnnn: {coins} coins";
                vo.coins = coins;
                showPuzzReward.Dispatch(vo);
            } );
            _state *= 2;
        }
    }

}
