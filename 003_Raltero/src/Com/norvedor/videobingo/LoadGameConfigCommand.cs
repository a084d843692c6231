using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Takes the bet options, pay tables and boost prices from the engine config the server sent, then asks for
    /// the main game screen to be loaded.
    /// </summary>
    public class LoadGameConfigCommand : VBCommand
    {
        [Inject] private IVBNetworkService networkService;
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public PatternsModel patternsModel { get; set; }
        [Inject] public CollectionsModel collectionsModel { get; set; }
        [Inject] public ProductPurchaseConfigModel productPurchaseConfigModel { get; set; }
        [Inject] public LoadScreenSignal loadScreenSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            configModel.LoadData(networkService.GetVBConfig<IVbEngineConfig>());
            patternsModel.InitWithData(networkService.GetVBConfig<IVbEngineConfig>().GetPatterns());
            var clientConfig = networkService.GetVBConfig<IVbEngineConfig>().GetClientConfig() as VBClientConfig;
            collectionsModel.UpdateData(clientConfig?.collectibles);
            // The boosts' prices per bet (the wager screen's credits and the boost purchases read them).
            productPurchaseConfigModel.LoadDataFromList(clientConfig?.purchaseData ?? new System.Collections.Generic.List<PurchaseProduct>());
            VBLog.LeaveBreadcrumb("[LoadGameConfigCommand]: LoadScreen MAIN_GAME");
            loadScreenSignal.Dispatch(ENUM_SCREEN_TYPE.MAIN_GAME);
        }
    }
}
