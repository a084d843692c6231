/*
 * Field holders for Winners Rush analytics. WinnersRushCommonData groups the six values that the
 * aggregator copies into every event except the trigger. Every signal other than
 * WinnersRushTriggeredSignal embeds one, and some add a tab, reward amounts or an
 * outstanding-prize count.
 */
using System;

namespace Raltero.Modules.Analytics
{
    public class WinnersRushCommonData
    {
        /// <summary>
        /// Sent as timer_left_ms; the other five fields go out as tier, rank, points, total_points
        /// and max_prize.
        /// </summary>
        public long TimeLeft;
        public string Tier;
        public int Rank;
        public long Points;
        public long TotalPoints;
        public long MaxPrize;
    }
    
    public class WinnersRushTriggeredSignal
    {
        /// <summary>
        /// From becomes the trigger event's ui_element. Trigger is kept by the aggregator and sent
        /// as trigger on later events.
        /// </summary>
        public string From;
        public string Trigger;
    }
    
    public class WinnersRushDisplayedSignal
    {
        public string Tab;
        public WinnersRushCommonData CommonData;
    }
    
    public class WinnersRushFinishedSignal
    {
        public WinnersRushCommonData CommonData;
    }
    
    public class WinnersRushRewardedSignal
    {
        public long TokensGained;
        public long MedallionsGained;
        public DateTime RewardDate;
        public WinnersRushCommonData CommonData;
    }
    
    public class WinnersRushScreenChangedSignal
    {
        public int OutstandingPrizes;
        public WinnersRushCommonData CommonData;
    }
    
    public class WinnersRushScreenShownSignal
    {
        public string Tab;
        public WinnersRushCommonData CommonData;
    }
    
    public class WinnersRushClosedSignal
    {
        public WinnersRushCommonData CommonData;
    }
}
