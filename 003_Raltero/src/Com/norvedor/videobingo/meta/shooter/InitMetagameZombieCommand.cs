/*
 * Extends the shared meta-game init command for the zombie mini game. After the base config
 * extraction, it reads the zombie engine section of the network config into the zombie model and
 * logs it as JSON.
 */
using UnityEngine;
using Newtonsoft.Json;
using Zenject;
using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo.meta.shooter
{
    public class InitMetagameZombieCommand : InitMetaGameCommand
    {
        [Inject]
        private IVBNetworkService networkService;

        private MetagameZombieModel metaModel;

        public override void Execute()
        {
            base.Execute();
        }

        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();
            // The model must be a MetagameZombieModel, because the as-cast yields null for any
            // other type.
            metaModel = this.metaGameModel as MetagameZombieModel;
            VBZombieMiniGameEngine zombieConfigData = this.networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>().GetMiniGameEngine<VBZombieMiniGameEngine>();
            metaModel.zombieGameConfig = zombieConfigData;
            string jsonStr =  JsonConvert.SerializeObject(metaModel.zombieGameConfig);
            Debug.LogWarning(" InitMetagameZombieCommand  (metaModel) :\n" + jsonStr);
        }

    }
}
