/*
 * Turns a level-up of the default progression into a reward sequence on the notification view. The
 * level-up handler sums token and medallion rewards and queues unlocked machines, then the view
 * shows the totals and two signals are fired. When the view reaches its idle state, tokens play a
 * VFX and are added to the balance, and the end of that VFX leads to the medallion step. The end
 * of the medallion VFX, or a medallion step with nothing to spawn, hides the view and shows one
 * popup per queued machine. Dispose unsubscribes the handlers.
 */
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.Balance;
using Frame.Progressions;
using Frame.Rewards;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.FX;
using Raltero.Modules.MillionaireMachine;
using Raltero.Modules.Rewards;
using Zenject;

namespace Raltero.Modules.Level
{    
    public class LevelUPNotificationPresenter : Presenter<LevelUPNotificationView>
    {
        private IProgressionsModel _progressionsModel;
        private IPopupService _popupService;
        private IBalanceModel _balanceModel;
        private IVFXService _vfxService;
        private IAssetLoadingService _assetLoadingService;
        private IMillionaireMachineService _mmService;
        private SignalBus _signalBus;
        private ProgressionsConfig _progressionsConfig;

        private string _progressionID;

        /// <summary>
        /// Totals from the last default-progression level-up, read by the idle-state and VFX
        /// handlers; a zero total means that reward step is skipped.
        /// </summary>
        private long _nextTokensUpdate;
        private long _nextMedallionsUpdate;
        /// <summary>
        /// Machines waiting for their popup; unlike the totals, this queue is not cleared on a new
        /// level-up, so entries build up until ManageUnlockedPopup drains it.
        /// </summary>
        private Queue<GameMachineRewardProduct> _nextUnlockedMachines = new Queue<GameMachineRewardProduct>();

        [Inject]
        private void Init(IProgressionsModel progressionsModel, IPopupService popupService, IBalanceModel balanceModel, IVFXService vfxService, IAssetLoadingService assetLoadingService, ProgressionsConfig progressionsConfig, SignalBus signalBus, IMillionaireMachineService mmService)
        {
            _progressionsModel = progressionsModel;
            _progressionsModel.ProgressionLevelUp += OnProgressionLevelUp;
                
            _popupService = popupService;
            _balanceModel = balanceModel;

            _vfxService = vfxService;
            _vfxService.OnVFXEndEvent += VfxServiceOnOnVfxEndEvent;
            
            _assetLoadingService = assetLoadingService;

            _progressionsConfig = progressionsConfig;
            // Only level-ups of this configured default progression are handled.
            _progressionID = _progressionsConfig.DefaultId;

            _signalBus = signalBus;
            _mmService = mmService;
        }
        
        /// <summary>
        /// Continues the sequence after a reward VFX ends: tokens lead to the medallion step, and
        /// medallions lead straight to the popups; other VFX types are ignored.
        /// </summary>
        private void VfxServiceOnOnVfxEndEvent(VFXType type)
        {
            switch (type)
            {
                case VFXType.Tokens:
                    RewardMedallions(ManageUnlockedPopup);
                    break;
                case VFXType.Medallions:
                    ManageUnlockedPopup();
                    break;
            }
            
        }
        
        private void OnProgressionLevelUp(string progressionId, List<RewardModel> rewards)
        {
            if (progressionId == _progressionID)
            {
                // The totals are reset on every default-progression level-up, so a pending reward
                // from an earlier one is overwritten; other progressions leave them untouched.
                _nextMedallionsUpdate = 0;
                _nextTokensUpdate = 0;
                foreach (var reward in rewards)
                {
                    // Rewards are matched by product type; balance rewards whose type is neither
                    // "token" nor "medallion", and other product types, are ignored. For example,
                    // token 100, token 50 and medallion 3 give totals of 150 and 3.
                    if (reward.Product is GrandBalanceRewardProduct)
                    {
                        var product = reward.Product as GrandBalanceRewardProduct;
                        if (product.BalanceType == "token")
                        {
                            _nextTokensUpdate += product.BalanceAmount;
                        }
                        else if (product.BalanceType == "medallion")
                        {
                            _nextMedallionsUpdate += product.BalanceAmount;
                        }

                    }
                    else if (reward.Product is GameMachineRewardProduct)
                    {
                        _nextUnlockedMachines.Enqueue(reward.Product as GameMachineRewardProduct);
                    }
                }
                
                view.SetRewardNotification(_nextTokensUpdate, _nextMedallionsUpdate);
                
                // The null-conditional calls skip both signals when no SignalBus was injected.
                _signalBus?.Fire(new LevelUpSignal(){ProgressionID = progressionId});
                _signalBus?.Fire(new LevelUpRewardSignal(){ProgressionID = progressionId, TokensGained = _nextTokensUpdate, MedallionsGained = _nextMedallionsUpdate});
            }
        }

        private void ManageUnlockedPopup()
        {
            // Hides the notification, then shows a modal popup for each queued machine, in queue
            // order, until the queue is empty.
            view.Hide();
            while (_nextUnlockedMachines.Count > 0)
            {
                var gameInfo = _nextUnlockedMachines.Dequeue();
                var popupParams = new UnlockedGamePopupParams(gameInfo.GameName, gameInfo.GameId, gameInfo.Sku);

                _popupService.ShowModalScreen(view.GameUnlockedPopup, true, popupParams, null, false, true);
            }
        }

        public override void RegisterView(LevelUPNotificationView view)
        {
            base.RegisterView(view);
            view.OnIdleStateReached += ViewOnOnIdleStateReached;
        }

        /// <summary>
        /// Starts the reward sequence. With tokens, it requests the token VFX at the spawn point
        /// and credits the balance at once, and the end of the VFX continues the sequence. Without
        /// tokens, it goes straight to the medallion step.
        /// </summary>
        private void ViewOnOnIdleStateReached()
        {
            if (_nextTokensUpdate != 0)
            {
                _vfxService.RequestVFX(view.TokensSpawnPosition.position, VFXType.Tokens);
                _balanceModel.AdjustBalance(_nextTokensUpdate, "token");
            }
            else
            {
                RewardMedallions(ManageUnlockedPopup);
            }
        }
        
        /// <summary>
        /// Spawns an auto-collecting medallion at the view's spawn point when there are medallions,
        /// the prefab exists and the machine is unlocked, and hands it onFailAction as its
        /// auto-collect fallback. In every other case, onFailAction runs at once.
        /// </summary>
        private void RewardMedallions(System.Action onFailAction)
        {
            if (_nextMedallionsUpdate != 0)
            {   
                if (_assetLoadingService.AssetExists(view.AutomaticMedallionPrefab) && _mmService.MachineIsUnlocked)
                {
                    _assetLoadingService.InstantiatePrefab(view.AutomaticMedallionPrefab,  
                        (obj) => { obj.GetComponent<PickableMedallion>().SetAutollectCollectParameters(onAutoCollectFallback: onFailAction);},
                        (obj) =>
                        {
                            obj.transform.position = view.MedallionSpawnPosition.position;
                        });        
                }
                else
                {
                    onFailAction?.Invoke();
                }
            }
            else
            {
                onFailAction?.Invoke();
            }
        }

        
        public override void Dispose()
        {
            base.Dispose();
            view.OnIdleStateReached -= ViewOnOnIdleStateReached;
            _progressionsModel.ProgressionLevelUp -= OnProgressionLevelUp;
            _vfxService.OnVFXEndEvent -= VfxServiceOnOnVfxEndEvent;
        }
    }
}
