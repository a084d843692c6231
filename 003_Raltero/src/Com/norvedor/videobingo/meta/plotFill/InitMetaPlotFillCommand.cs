/*
 * Stores the plot-fill engine settings on the meta model during setup. After the base extraction
 * runs, it reads the VB config from the network service, takes its MetaPlotFillGameEngine section,
 * assigns it to the model and logs it as JSON.
 */
using Newtonsoft.Json;
using SRF;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class InitMetaPlotFillCommand : InitMetaGameCommand
    {
        [Inject] private IVBNetworkService networkService;
        public override void Execute()
        {
            base.Execute();
            
        }

        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();
            // Requires metaGameModel to be a MetaPlotFillModel; for any other type the cast gives
            // null and the assignment below throws.
            var metaModel = this.metaGameModel as MetaPlotFillModel;
            MetaPlotFillGameEngine tempEngineConfig = networkService.GetVBConfig<IVbEngineConfig>()
                .GetMiniGameEngine<MetaPlotFillGameEngine>();
            
            metaModel.engineConfig = tempEngineConfig; 
            Debug.LogWarning(" InitMetaPlotFillCommand  (metaModel) :\n" + JsonConvert.SerializeObject(metaModel.engineConfig));
        }
    }
}
