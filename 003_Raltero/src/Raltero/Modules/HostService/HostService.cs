/*
 * Decides what the host does when triggered. Queued host notifications win first. Otherwise it
 * tests every configured condition, shows the notification for the true condition with the highest
 * priority, and stores the time it fired in PlayerPrefs. Some condition checks cache values in
 * _newMachine and _lastLocationName, and the display step reads them later in the same call, so
 * testing must come before showing. If no condition holds, it starts champagne when inactive, else
 * it shows "default". The champagne flag is set by TriggerChampagne and cleared only by
 * ChampagneFinished, and every champagne_refill check depends on it.
 */
using Raltero.Modules.HourlyBonus;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.MillionaireMachine;
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.Modules.Dashboard;
using Raltero.Modules.FreeMedallions;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using UnityEngine;

namespace Raltero.Modules.HostService
{
    public class HostService : IHostService
    {
        private readonly IHostNotificationsService _hostService;
        private readonly IHourlyBonusDataModel _hourlyBonusDataModel;
        private readonly IMillionaireMachineService _millionaireMachineService;
        private readonly IMillionaireMachineModel _millionaireMachineModel;
        private readonly IPromotionService _promotionService;
        private readonly GameConfigurationHelper _gameConfigHelper;
        private readonly IGrandUser _user;
        private readonly IFreeMedallionsService _freeMedallionsService;

        /// <summary>
        /// The inspector-configured list from HostServiceInstaller. It is tested in full on every
        /// trigger.
        /// </summary>
        private List<HostConditionData> _allConditions;

        /// <summary>
        /// Set by the "new_game" check and read when that condition is shown.
        /// </summary>
        private GameMachineRewardProduct _newMachine;
        private bool _champagneActive;

        /// <summary>
        /// Filled through the out parameter of AnyFreeMedallionAvailable during the check, then
        /// passed on when the medallion notification is shown.
        /// </summary>
        private string _lastLocationName;
        
        /// <summary>
        /// Prefix for the PlayerPrefs keys, for example "Hostsale_event". MarkCondition writes
        /// these keys and CheckTime and the grand_tip check read them.
        /// </summary>
        private const string HOST_KEY = "Host";

        private const string GamePreviewCondition = "game_preview";
        private const string ChampagneRefillCondition = "champagne_refill";
        private const string UnlockedUnplayedCondition = "unlocked_unplayed";
        private const string FreeMedallionCondition = "medal_avail";

        public event Action ChampagneTriggered;

        public HostService(IHostNotificationsService hostService,
            IHourlyBonusDataModel hourlyBonusDataModel,
            IMillionaireMachineService millionaireMachineService,
            IMillionaireMachineModel millionaireMachineModel,
            IPromotionService promotionService,
            GameConfigurationHelper gameConfigurationHelper,
            IGrandUser user,
            IFreeMedallionsService freeMedallionsService,
            List<HostConditionData> allConditions)
        {
            _hostService = hostService;
            _hourlyBonusDataModel = hourlyBonusDataModel;
            _millionaireMachineService = millionaireMachineService;
            _millionaireMachineModel = millionaireMachineModel;
            _promotionService = promotionService;
            _gameConfigHelper = gameConfigurationHelper;
            _user = user;
            _freeMedallionsService = freeMedallionsService;
            _allConditions = allConditions;
        }

        public void TriggerHostAction()
        {
            // show pending notifications especially in case of notifications queued while a game was open
            if (_hostService.HasPendingNotifications())
            {
                _hostService.ShowPendingNotification();
                return;
            }
            
            var candidateConditions = new List<HostConditionData>();

            foreach (HostConditionData data in _allConditions)
            {
                if (IsConditionTrue(data))
                {
                    candidateConditions.Add(data);
                }
            }

            // Only one notification is shown per trigger, even when several conditions are true.
            if (candidateConditions.Count > 0)
            {
                // List.Sort is not stable, so among conditions with equal priority the one shown
                // is not fixed. Example: priorities 1, 5 and 3 sort to 1, 3, 5, and the condition
                // with priority 5 is picked.
                candidateConditions.Sort();
                HostConditionData condition = candidateConditions[candidateConditions.Count - 1];
                if (condition.Condition == "new_game")
                {
                    _hostService.ShowNotification(condition.Condition, HostNotificationType.GamePreview, parameters: _newMachine.GameName);
                }
                else if (condition.Condition == UnlockedUnplayedCondition)
                {
                    // The machine configs arrive in a callback. Inside it, a random SKU is taken
                    // from the user's unlocked-but-unplayed list, and the config with that SKU
                    // supplies the game name.
                    _gameConfigHelper.GetMachineConfigs(machines =>
                    {
                        var unlockedUnplayedMachines = _user.UnlockedUnplayedMachines();
                        var machineSku = unlockedUnplayedMachines[UnityEngine.Random.Range(0, unlockedUnplayedMachines.Count)];
                        _hostService.ShowNotification(UnlockedUnplayedCondition, HostNotificationType.UnlockedGameUnplayed, parameters: machines.Find(machine => machine.Sku == machineSku).GameName);
                    });
                }
                else if(condition.Condition == FreeMedallionCondition)
                {
                    _freeMedallionsService.ShowNotification(false, _lastLocationName);
                }
                else
                {
                    _hostService.ShowNotification(condition.Condition);
                }

                // Every shown condition is timestamped, including the asynchronous branch above.
                // This stamp is what makes grand_tip one-shot and limits sale_event and new_game
                // to once every 24 hours.
                MarkCondition(condition.Condition);

                // Shows the refill notification first, then starts champagne. That sets the flag,
                // so champagne_refill is false again until ChampagneFinished runs.
                if (condition.Condition == ChampagneRefillCondition)
                {
                    TriggerChampagne();
                }
            }
            else
            {
                if (!_champagneActive)
                {
                    // allow host to trigger champagne when other conditions are not true
                    TriggerChampagne();
                }
                else
                {
                    _hostService.ShowNotification("default");
                }
            }
        }

        /// <summary>
        /// Each branch can read live service state, and two of them write fields as a side effect.
        /// A condition with no matching branch, or one that fails its time check, returns false.
        /// </summary>
        private bool IsConditionTrue(HostConditionData data)
        {
            // A grand_tip condition is true only while its PlayerPrefs key is missing, so it fires
            // once ever. Once the key exists, control drops to the final return false.
            if (data.Condition.StartsWith("grand_tip"))
            {
                if (!PlayerPrefs.HasKey(HOST_KEY + data.Condition))
                {
                    // don't let machine reward notifications trigger before machine is unlocked
                    if (!_millionaireMachineService.MachineIsUnlocked || _millionaireMachineModel.LevelProgress < 1)
                    {
                        // Tips ending in 02, 03 or 04 are held back until the machine is unlocked
                        // with LevelProgress of at least 1. For example, "grand_tip_03" is false
                        // before unlock, while "grand_tip_01" is still true.
                        if (data.Condition.EndsWith("02") 
                            || data.Condition.EndsWith("03") 
                            || data.Condition.EndsWith("04"))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            else if (data.Condition == ChampagneRefillCondition)
            {
                return !_champagneActive;
            }
            else if (data.Condition == "hourly_bonus")
            {
                return _hourlyBonusDataModel.Ready;
            }
            else if (data.Condition == FreeMedallionCondition)
            {
                // Also stores the location in _lastLocationName for use at display time.
                return _freeMedallionsService.AnyFreeMedallionAvailable(out _lastLocationName);
            }
            else if (data.Condition == "sale_event" && CheckTime(data.Condition))
            {
                return _promotionService.Promotions.Exists(promo => promo.Enabled && String.Equals(promo.Tag, "STORE"));
            }
            else if (data.Condition == "new_game" && CheckTime(data.Condition))
            {
                _newMachine = _gameConfigHelper.MachineConfigs.FirstOrDefault(machine => machine.IsNew);
                return _newMachine != null;
            }
            else if (data.Condition == "unlocked_unplayed")
            {
                return _user.UnlockedUnplayedMachines().Count > 0;
            }
            return false;
        }

        /// <summary>
        /// True when the condition was never marked, or when at least 24 hours have passed since
        /// the stored UTC time. Example: marked at 10:00 UTC, checking at 09:59 the next day gives
        /// 23.98 hours and returns false. Checking at 10:00 returns true.
        /// </summary>
        private bool CheckTime(string condition)
        {
            string key = HOST_KEY + condition;
            if (PlayerPrefs.HasKey(key))
            {
                DateTime now = DateTime.UtcNow;
                DateTime previousDay = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key)));
                 if (now.Subtract(previousDay).TotalHours < 24)
                 {
                     return false;
                 }
            }
            return true;
        }

        private void MarkCondition(string condition)
        {
           // PlayerPrefs cannot store a long, so the DateTime.ToBinary value is saved as a string.
           // CheckTime parses it back with Convert.ToInt64.
           PlayerPrefs.SetString(HOST_KEY + condition, DateTime.UtcNow.ToBinary().ToString()); 
        }

        public void TriggerChampagne()
        {
            // The flag is set before the event fires, so any handler and any later check already
            // see champagne as active.
            _champagneActive = true;
            ChampagneTriggered?.Invoke();
        }

        public void ChampagneFinished()
        {
            _champagneActive = false;
        }
    }
}
