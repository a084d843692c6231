/*
 * Holds the count of tokens awarded, passed when reporting a scripted bonus.
 */
namespace Games.CalneVel.ScriptedBonus
{
    public class ScriptedBonusReportParams
    {
        public long TokensAwarded { get; set; }

        public ScriptedBonusReportParams(long tokens)
        {
            TokensAwarded = tokens;
        }
    }
}
