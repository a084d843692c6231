/*
 * Runs the base save-progress step, then, only when back-to-bingo was clicked, sends a click save
 * built on a fresh game root. OnSaveCallback forwards the reply to the inherited OnCallback.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class SaveMetaPlotFillDataCommand : MetaGameSaveProgressCommand
    {
        private const string COROUTINES_MANAGER_NAME =
                "com.norvedor.videobingo.meta.plotFill.SaveMetaPlotFillDataCommand";

        public override void Execute()
        {
            base.Execute();

            if (IsBackToBingoClicked)
            {
                var gameRoot = new MetaPlotFillMiniGameRoot();
                gameRoot.rootObject = new MetaPlotFillSessionState();
                SendSaveData<MetaPlotFillMiniGameRoot, MetaPlotFillSpinResultVO, MetaPlotFillMiniGameSpinParams>(gameRoot, E_MetaGameOptions.Click, OnSaveCallback);
                Debug.Log("SaveMetaPlotFillDataCommand  :: CLICK  :: (request): \n" + JsonConvert.SerializeObject(gameRoot));
            }
        }

        protected void OnSaveCallback(MetaPlotFillSpinResultVO result)
        {
            // A null result is passed on as the failure flag.
            OnCallback(result, result == null);
        }
    }
}
