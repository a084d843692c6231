/*
 * Fills the hidden-object model's engine configuration when the shared init signal runs this
 * command. The base class first extracts its common config. The shared metagame model is then cast
 * to the hidden-object model and given an engine object. In mock mode that engine is parsed from
 * mock JSON; otherwise it comes from the network service's config.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.rest.mock;
using com.norvedor.videobingo.service;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class InitMetaHiddenObjectCommand : InitMetaGameCommand
	{
		[Inject]
        IVBNetworkService networkService;

        public override void Execute ()
        {
            base.Execute();
        }

        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();

            // The cast yields null if the bound model is not a MetaHiddenObjectModel, and the
            // engineConfig assignments below need a non-null model.
            MetaHiddenObjectModel metaModel = metaGameModel as MetaHiddenObjectModel;

            // Mock mode reads the engine from local mock data and makes no call to the network
            // service.
            if (MockData.IsActive())
            {
                MetaHiddenObjectGameEngine engine = JsonConvert.DeserializeObject<MetaHiddenObjectGameEngine>(MockData.GetMiniGameConfigData());
                metaModel.engineConfig = engine;
            }
            else
            {
                // The config is requested with the generic metagame engine type and then narrowed
                // to the hidden-object engine by GetMiniGameEngine.
                MetaHiddenObjectGameEngine engine = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>().GetMiniGameEngine<MetaHiddenObjectGameEngine>();
                metaModel.engineConfig = engine;  
                Debug.LogWarning(" InitMetaHiddenObjectCommand  (metaModel) :\n" + JsonConvert.SerializeObject(metaModel.engineConfig));
            }
        }
	}
}
