/*
 * Holders for hourly bonus analytics. Most are empty markers. Unlike the daily bonus reward,
 * HourlyBonusRewardedSignal stores Multiplier as a double.
 */
namespace Raltero.Modules.Analytics
{
    public class HourlyBonusReadySignal { }

    public class HourlyBonusTriggeredSignal
    {
        public string Trigger;
    }

    public class HourlyBonusEnteredSignal { }

    public class HourlyBonusRewardedSignal
    {
        public int TokensGained;
        public int MedallionsGained;
        public int TokensBaseAmount;
        public double Multiplier;
    }
    
    public class HourlyBonusStatusSignal { }
}
