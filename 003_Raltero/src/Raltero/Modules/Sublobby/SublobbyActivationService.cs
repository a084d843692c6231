/*
 * Holds the sublobby session: the current sublobby id, its activation state, the single
 * instantiated sublobby object and the machine list shown in it. LoadSublobby records the id,
 * fires analytics and fires an orchestrator trigger. Tasks then push states through
 * UpdateSublobbyActivateState and register or dispose the instance. The State setter raises
 * StateChanged only on a real change and fires entered analytics on Started. FetchMachines loads
 * machine configs asynchronously and rebuilds Machines filtered by SublobbyId, so the id must be
 * set before fetching.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Inventory;
using Frame.Logger;
using Frame.Orchestration;
using Frame.Purchases;
using Frame.Progressions;
using UnityEngine;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using System.Linq;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyActivationService : ISublobbyActivationModel, ISublobbyActivationService
    {
        /// <summary>
        /// A map reward whose name starts with this prefix names a machine, and the remainder is
        /// matched against product Sku, e.g. "machine.abc" gives "abc".
        /// </summary>
        private const string MachineRewardPrefix = "machine.";

        public event Action<SublobbyActivationState> StateChanged;

        private Seam.SDK.bonus.SeamBonus _seamBonusProxy;
        private SublobbyActivationState _state;
        private GameObject _sublobbyInstance;
        private readonly IOrchestrator _orchestrator;
        private readonly ISublobbyAnalyticsService _analyticsService;
        /// <summary>
        /// Trigger name that LoadSublobby fires on the orchestrator.
        /// </summary>
        private readonly string _loadSublobbyTrigger;
        /// <summary>
        /// Id of the progression map whose per-level rewards list the machines.
        /// </summary>
        private readonly string _machinesProgressionMap;
        private readonly IInventoryService _inventoryService;
        private readonly IUserModel _userModel;
        private readonly IProgressionMapsModel _progressionMapsModel;
        private readonly GameConfigurationHelper _gameConfigHelper;
        private readonly IProgressionsModel _progressionsModel;
        private readonly ProgressionsConfig _progressionsConfig;

        /// <summary>
        /// Null until the first successful FetchMachines; replaced with a new list on each fetch.
        /// </summary>
        public List<ISublobbyMachineDataModel> Machines { get; private set; }
        /// <summary>
        /// Set by LoadSublobby; LoadLastSublobby and machine filtering read it back.
        /// </summary>
        public string SublobbyId { get; private set; }

        public SublobbyActivationState State
        {
            get => _state;
            private set
            {
                // Assigning the current state again does nothing: it fires no analytics and no
                // StateChanged.
                if (_state != value)
                {
                    _state = value;
                    
                    switch (_state)
                    {
                        // Started is the only state with a side effect here, so entered analytics
                        // fires once per transition into Started.
                        case SublobbyActivationState.Started:
                        {
                            _analyticsService.FireSublobbyEntered();
                            break;
                        }
                    }
                    
                    StateChanged?.Invoke(_state);
                }
            }
        }

        /// <summary>
        /// Any state other than NotRequested counts as being in a sublobby.
        /// </summary>
        public bool IsInSublobby => State != SublobbyActivationState.NotRequested;

        public SublobbyActivationService(IOrchestrator orchestrator, ISublobbyAnalyticsService analyticsService, IInventoryService inventoryService, IUserModel userModel, IProgressionMapsModel progressionMapsModel, GameConfigurationHelper gameConfigHelper,
            string loadSublobbyTrigger, string machinesProgressionMap, IProgressionsModel progressionsModel, ProgressionsConfig progressionsConfig)
        {
            _orchestrator = orchestrator;
            _analyticsService = analyticsService;
            _loadSublobbyTrigger = loadSublobbyTrigger;
            _machinesProgressionMap = machinesProgressionMap;
            _inventoryService = inventoryService;
            _userModel = userModel;
            _progressionMapsModel = progressionMapsModel;
            _gameConfigHelper = gameConfigHelper;
            _progressionsModel = progressionsModel;
            _progressionsConfig = progressionsConfig;

            // Writes the field directly rather than through the setter, so construction raises no
            // event and no analytics.
            _state = SublobbyActivationState.NotRequested;
        }

        public void LoadSublobby(string sublobbyId, string location = "")
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // Stored before the trigger fires so that anything reading SublobbyId afterwards sees
            // the new id.
            SublobbyId = sublobbyId;
            _analyticsService.FireSublobbyTriggered(sublobbyId, location);
            _orchestrator.Fire(_loadSublobbyTrigger, location, sublobbyId);
        }

        public void LoadLastSublobby(string location = "")
        {
            // Reuses the id from the last LoadSublobby; before any load, the id passed is null.
            LoadSublobby(SublobbyId, location);
        }

        public void UpdateSublobbyActivateState(SublobbyActivationState state)
        {
            State = state;
        }

        public void RegisterSublobbyInstance(GameObject sublobby)
        {
            // Only one instance may be registered at a time, so DisposeSublobbyInstance has to run
            // between registrations.
            if (_sublobbyInstance != null)
            {
                throw new Exception("Trying to register sublobby instance when already an instance registered");
            }

            _sublobbyInstance = sublobby;
            // Registration is what moves the state to Instantiated and raises StateChanged.
            State = SublobbyActivationState.Instantiated;
        }

        public void DisposeSublobbyInstance()
        {
            // Leaves State unchanged; only UpdateSublobbyActivateState or a new registration
            // alters it afterwards.
            GameObject.Destroy(_sublobbyInstance);
            _sublobbyInstance = null;
        }

        /// <summary>
        /// Both callbacks are optional. On success Machines is rebuilt before callback runs, so
        /// callback can already read the new list.
        /// </summary>
        public void FetchMachines(Action callback = null, Action errorCallback = null)
        {
            _gameConfigHelper.GetMachineConfigs(gameProducts =>
            {
                LoadMachinesFromProducts(gameProducts,_inventoryService.Inventory);
                callback?.Invoke();
            },() =>
            {
                // On failure the exception is logged as handled and Machines keeps its previous
                // value.
                RalteroLog.LogHandledException(new SublobbyMachinesFetchException());
                errorCallback?.Invoke();
            });
        }
        /// <summary>
        /// Walks every level of the machines progression map, keeps rewards naming a machine of the
        /// current sublobby, and records each one's level, ownership and unlock flag.
        /// </summary>
        private void LoadMachinesFromProducts(List<GameMachineRewardProduct> gameProducts, HashSet<string> inventory)
        {
            // A fresh list on each call, so repeated fetches do not accumulate entries.
            Machines = new List<ISublobbyMachineDataModel>();
            IGrandUser user = _userModel.User as IGrandUser;

            // Only products whose Sublobby equals the current SublobbyId are candidates.
            var sublobbyMachinesProducts = gameProducts.FindAll(game => game.Sublobby == SublobbyId);

            var map = _progressionMapsModel.GetMap(_machinesProgressionMap);

            var userProgression = _progressionsModel.GetProgression(_progressionsConfig.DefaultId);

            // Each key is a level, and a machine's level is the key it is listed under.
            foreach (var rewards in map.RewardsPerLevel)
            {
                foreach (var reward in rewards.Value)
                {
                    if (reward.StartsWith(MachineRewardPrefix))
                    {
                        string skus = reward.Replace(MachineRewardPrefix, string.Empty);
                        // If several products share a sku, the first one is used; a reward with no
                        // matching product is skipped.
                        var machine = sublobbyMachinesProducts.FirstOrDefault(t => t.Sku == skus);
                        if (machine != null)
                        {
                            // if the tier is reached, add to owned and remove the lock icon
                            if (!inventory.Contains(machine.Sku) && rewards.Key <= userProgression.Level)
                                inventory.Add(machine.Sku);
                            // The inventory set passed in is the inventory service's own set, so a
                            // machine reached by level is added there and reported as owned.
                            // Example: listed at level 3 with the user at level 5, the sku is
                            // added and owned is true; at level 7 it is owned only if it was
                            // already in the inventory.
                            Machines.Add(new SublobbyMachineDataModel(machine, rewards.Key,
                                inventory.Contains(machine.Sku), user.IsMachineUnlocked(machine.Sku)));
                        }
                    }
                }
            }
            
            // List.Sort with no comparer, so the order comes from the machine data model's own
            // comparison.
            Machines.Sort(); //At the moment we're only using machines array, so it's fine sorting it here
        }
    }
}
