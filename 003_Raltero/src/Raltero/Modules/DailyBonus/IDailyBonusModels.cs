/*
 * Declares the daily bonus contracts. A config holds a list of daily multipliers, and a data model
 * exposes readiness, bonus amounts and streak. A service fetches status and config with optional
 * success and error callbacks, collects the bonus and raises OnDailyBonusCollected.
 */
using System.Collections.Generic;
using System;
namespace Raltero.Modules.DailyBonus
{
    public enum ItemState
    {
        Inactive,
        Today
    }

    public interface IDailyBonusConfigModel
    {
         List<double> DailyMultipliers { get; }
    }

    public interface IDailyBonusDataModel
    {
        bool Ready { get; }
        int BonusWon { get; }
        int AwardedBonus { get; }
        int Streak { get; }
        void SetNotReady();
    }

    public interface IDailyBonusService
    {
        IDailyBonusDataModel DailyBonus { get; }
        IDailyBonusConfigModel DailyBonusConfig { get; }
        void FetchDailyBonus(Action callback = null, Action errorCallback = null);
        void GetDailyBonusConfig(Action callback = null, Action errorCallback = null);
        void CollectDailyBonus();
        event Action OnDailyBonusCollected;

        bool IsActive { get; }
    }

}
