/*
 * Holders for level-up analytics. LevelUpRewardSignal extends LevelUpSignal, so a reward carries
 * the ProgressionID along with long token and medallion counts.
 */
namespace Raltero.Modules.Analytics
{
    public class LevelUpSignal
    {
        public string ProgressionID;
    }

    public class LevelUpRewardSignal : LevelUpSignal
    {
        public long TokensGained;
        public long MedallionsGained;
    }

    public class LevelUpScreenShownSignal { }
    public class LevelUpPlayGameSignal { }
    public class LevelUpPlayLaterSignal { }

}
