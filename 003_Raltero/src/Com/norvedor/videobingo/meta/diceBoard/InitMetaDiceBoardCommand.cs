/*
 * Sets up the dice board meta game: after the base command extracts its config, it takes the dice
 * board engine section from the network service's VB config, stores it on the model and logs it as
 * JSON.
 */
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class InitMetaDiceBoardCommand : InitMetaGameCommand
    {
        [Inject]
        private IVBNetworkService networkService;

        public override void Execute()
        {
            base.Execute();
        }
        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();

            // The cast assumes metaGameModel holds a MetaDiceBoardModel. Any other model gives
            // null here, and the assignment below then throws.
            var diceBoardModel = metaGameModel as MetaDiceBoardModel;
            var diceBoardEngine = networkService.GetVBConfig<IVbEngineConfig>().GetMiniGameEngine<MetaDiceBoardGameEngine>();
            diceBoardModel.engineConfig = diceBoardEngine;

            Debug.LogWarning(" InitMetaDiceBoardCommand  (metaModel) :" + "\n" + JsonConvert.SerializeObject(diceBoardModel.engineConfig));
        }
    }
}
