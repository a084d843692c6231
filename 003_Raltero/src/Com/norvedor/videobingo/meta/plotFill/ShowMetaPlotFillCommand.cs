/*
 * Opens the plot-fill metagame. After the base step it dispatches the init signal, builds a fresh
 * game root, marks the TLC FTUE in the spin params when the player has it active, allows bucket
 * updates, and requests the mini-game data. OnCallback logs the reply and passes it to
 * OnMiniGameCallback, treating a null result as a failure.
 */
using UnityEngine;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class ShowMetaPlotFillCommand : ShowMetaGameCommand
    {
        [Inject] public InitMetaGameSignal initMetaGameSignal { get; set; }
        [Inject] public MetaPlotFillModel plotFillModel { get; set; }

        public override void Execute()
        {
            base.Execute();
            initMetaGameSignal.Dispatch();
            var gameRoot = new MetaPlotFillMiniGameRoot();
            gameRoot.rootObject = new MetaPlotFillSessionState();

            // Set only when the FTUE is active; otherwise the spin params keep their own value.
            if (playerModel.IsTLCFtueActive)
            {
                gameRoot.rootObject.GetMiniGameSpinParams<MetaPlotFillMiniGameSpinParams>().SetTlcFTUEActive(playerModel.IsTLCFtueActive);
            }

            // Set before the request goes out, unlike the tap path in node completion, which turns
            // it off.
            plotFillModel.canUpdateBucketData = true;

            GetMiniGameData<MetaPlotFillMiniGameRoot, MetaPlotFillSpinResultVO, MetaPlotFillMiniGameSpinParams>(gameRoot, OnCallback);
        }

        protected void OnCallback(MetaPlotFillSpinResultVO result)
        {
            if (result != null)
            {
                Debug.LogError("ShowMetaPlotFillCommand : \n" + JsonConvert.SerializeObject(result));
            }
            else
            {
                Debug.LogError("ShowMetaPlotFillCommand : MiniGameMove Failed!!!");
            }

            OnMiniGameCallback(result, result == null);
        }
    }
}
