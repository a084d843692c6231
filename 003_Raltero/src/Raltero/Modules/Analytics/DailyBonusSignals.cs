/*
 * Plain field holders for daily bonus analytics. The tap and reward classes both carry
 * TokensBaseAmount and Multiplier, and the reward class also adds the token and medallion amounts
 * gained.
 */
namespace Raltero.Modules.Analytics
{
    public class DailyBonusTriggeredSignal
    {
        public int LoginStreak;
    }

    public class DailyBonusDisplayedSignal
    {
    }
    
    public class DailyBonusTapCollectSignal
    {
        public int TokensBaseAmount;
        public int Multiplier;
    }

    public class DailyBonusRewardSignal
    {
        public int TokensGained;
        public int MedallionsGained;
        public int TokensBaseAmount;
        public int Multiplier;
    }
}
