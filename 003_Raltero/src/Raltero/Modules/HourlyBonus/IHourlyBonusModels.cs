/*
 * Declares hourly bonus log texts and a fully settable data model of times, readiness, amounts and
 * a streak multiplier. It also declares a service that fetches status, optionally forced, claims
 * the bonus and raises OnTimeExpired.
 */
using System;

namespace Raltero.Modules.HourlyBonus
{
    public struct CrashAnalyticsMessageName
    {
        public const string HourlyBonusStatusFetchSuccess = "Hourly Bonus Status Fetched Successfully";
        /// <summary>
        /// {0} is a string.Format placeholder: formatting this text with true gives "Hourly Bonus
        /// Clicked ready: True".
        /// </summary>
        public const string HourlyBonusStatusOnCollectClick = "Hourly Bonus Clicked ready: {0}";
    }

    public interface IHourlyBonusDataModel
    {
        DateTime CurrentTime { get; set; }
        DateTime NextBonusTime { get; set; }
        bool Ready { get; set; }
        int AwardedBonus { get; set; }
        int BonusWon { get; set; }
        double StreakMultiplier { get; set; }
        bool DataSet { get; set; }
    }

    public interface IHourlyBonusService
    {
        event Action OnTimeExpired;
        void GetBonusStatus(bool forceGet = false, Action callback = null, Action onError = null);
        void ClaimBonus(Action callback, Action errorCallback);
    }
}
