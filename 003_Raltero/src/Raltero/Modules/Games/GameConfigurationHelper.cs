/*
 * Caches the store products in one category that are machine reward products, and finds the one
 * for the active game. The first call, or any call with forceFetch, queries the store
 * asynchronously and replaces the cache; later calls answer synchronously from the cache.
 * GetCurrentMachineConfig yields null when no game is active, when the fetch fails, or when no
 * cached entry has the game's id.
 */
using System;
using Frame.Purchases;
using Raltero.Core;
using Raltero.Modules.Rewards;
using System.Collections.Generic;
using Frame.Logger;

namespace Raltero.Modules.Games {
    public class GameConfigurationHelper {
        private readonly IStoreService _storeService;
        private readonly IGameActivationModel _gameModel;
        private readonly string _machineStoreCategory;
        /// <summary>
        /// Null until the first successful fetch, so the MachineConfigs getter also returns null
        /// before then.
        /// </summary>
        private List<GameMachineRewardProduct> _machineConfigs;

        public List<GameMachineRewardProduct> MachineConfigs{
            get{ 
                return _machineConfigs;
            }
        }

        public GameConfigurationHelper(string machineStoreCategory, IGameActivationModel gameModel, IStoreService storeService) {
            _machineStoreCategory = machineStoreCategory;
            _storeService = storeService;
            _gameModel = gameModel;
        }

        public void GetCurrentMachineConfig(Action<GameMachineRewardProduct> callback, bool forceFetch = false) {
            if(!_gameModel.IsInGame) {
                callback?.Invoke(null);
                return;
            }

            if(_machineConfigs == null || forceFetch) {
                GetMachineConfigs(_ => {
                    // Reads the field rather than the lambda argument; both point to the list
                    // GetMachineConfigs just built.
                    callback?.Invoke(_machineConfigs.Find(machine => machine.GameId == _gameModel.GameId));
                },
                () => {
                    callback?.Invoke(null);
                }, forceFetch);
            } else {
                callback?.Invoke(_machineConfigs.Find(machine => machine.GameId == _gameModel.GameId));
            }
        }

        public void GetMachineConfigs(Action<List<GameMachineRewardProduct>> callback, Action errorCallback = null,bool forceFetch = false) {
            if(_machineConfigs == null || forceFetch) {
                _storeService.GetStoreProductsByCategoryAsync(_machineStoreCategory, products => {
                    // A new list replaces the old one, so stale entries vanish. Products of other
                    // types in the category are skipped.
                    _machineConfigs = new List<GameMachineRewardProduct>(); 
                    products.ForEach(prod => {
                        if(prod is GameMachineRewardProduct) {
                            _machineConfigs.Add(prod as GameMachineRewardProduct);
                        }
                    });
                    callback?.Invoke(_machineConfigs);
                },
                () => {
                    // On failure the previous cache, if there is one, is kept.
                    errorCallback?.Invoke();
                });
            } else {
                callback?.Invoke(_machineConfigs);
            }
        }
    }
}
