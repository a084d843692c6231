/*
 * Sets up the mystery metagame model by running the shared init steps and then storing the mystery
 * engine section of the network config on the model.
 */
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class InitMetaMysteryCommand : InitMetaGameCommand
    {
        public InitMetaMysteryCommand(){}

        [Inject]
        private IVBNetworkService networkService;

        public override void Execute()
        {
            base.Execute();
        }

        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();
            // Assumes the shared metagame model is a MetaMysteryModel; any other type makes the
            // cast yield null.
            MetaMysteryModel metaModel = metaGameModel as MetaMysteryModel;
            MetaMysteryGameEngine metaMysteryGameEngine = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine,VBClientConfig>>().GetMiniGameEngine<MetaMysteryGameEngine>();
            metaModel.engineConfig = metaMysteryGameEngine;
            UnityEngine.Debug.LogWarning(" InitMetaMysteryCommand  (metaModel) :\n" + JsonConvert.SerializeObject(metaModel.engineConfig));
        }
    }
}
