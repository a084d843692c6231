/*
 * Sequence task that loads the token fairy prefab into the scene context and makes its views
 * injectable. Execute asks the asset loading service to create the "tokenfairy" prefab under the
 * container's default parent. The task completes only in OnReady, so later steps wait for the
 * load.
 */
using Raltero.Services.Assets;
using Raltero.Slots.GameStates.SerializableConfig;
using Zenject;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Features.TokenFairy{
    
    [SPKTask("SetupTokenFairyTask")]
    public class SetupTokenFairyTask : AbstractTask{
        
        IAssetLoadingService _assetsLoadingService;
        DiContainer _container;

        [Inject]
         public void Init(DiContainer container,IAssetLoadingService assetsLoadingService) {
            _assetsLoadingService = assetsLoadingService;
            _container = container;
        }

        public override void Execute() {
            _assetsLoadingService.InstantiatePrefabInContext(_container, "tokenfairy",
                                    _container.DefaultParent.transform, OnReady);
        }
        /// <summary>
        /// GetComponent looks only on the prefab's root object. Each view is bound only if it is
        /// found there, so anything that resolves these views must run after this task.
        /// </summary>
        void OnReady(GameObject tokenFairyView) {
            var tokenFairyTokenAwardView = tokenFairyView.GetComponent<TokenFairyTokenAwardView>();
            var teasureHuntTokenMutipierView = tokenFairyView.GetComponent<TokenFairyTokenMultipierView>();
            if(tokenFairyTokenAwardView != null){
                _container.BindInterfacesAndSelfTo<TokenFairyTokenAwardView>().FromInstance(tokenFairyTokenAwardView);
            }
            if(teasureHuntTokenMutipierView !=null){
                _container.BindInterfacesAndSelfTo<TokenFairyTokenMultipierView>().FromInstance(teasureHuntTokenMutipierView);
            }
            
            Complete();
        }  
    }
}
