/*
 * Loads the saga section of the network engine config into the shared MetaSagaModel during meta
 * game initialisation, so the model's level lookups have data; the config is also serialized to
 * JSON and logged as a warning.
 */
using com.norvedor.videobingo.commands;
using com.norvedor.videobingo.messages;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class InitMetaSagaCommand : InitMetaGameCommand
	{
		[Inject]
		public MetaSagaModel model { get; set; }

		[Inject]
		protected IVBNetworkService networkService;

		public override void Execute()
		{
			base.Execute();
		}

		protected override void ExtractConfigData()
		{
			base.ExtractConfigData();

			MetaSagaGameEngine minigameConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>().GetMiniGameEngine<MetaSagaGameEngine>();
			model.engineConfig = minigameConfig;
			var metaModel = JsonConvert.SerializeObject(model.engineConfig);
			Debug.LogWarning(" InitMetaSagaCommand  (metaModel) :\n" + metaModel);
		}
	}
}
