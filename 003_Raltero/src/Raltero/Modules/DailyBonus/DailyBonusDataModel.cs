/*
 * Snapshot of one fetched daily bonus: whether it can be claimed, the base amount won, the amount
 * awarded and the streak day. Afterwards only Ready changes, cleared by SetNotReady once the bonus
 * is collected.
 */
namespace Raltero.Modules.DailyBonus
{
    public class DailyBonusDataModel : IDailyBonusDataModel
    {
        public bool Ready { get; private set; }
        public int BonusWon { get; private set; }
        public int AwardedBonus { get; private set; }
        public int Streak { get; private set; }

        public DailyBonusDataModel(bool ready = false, int bonusWon = 0, int awardedBonus = 0, int streak = 0)
        {
            Ready = ready;
            BonusWon = bonusWon;
            AwardedBonus = awardedBonus;
            Streak = streak;
        }

        public void SetNotReady()
        {
            Ready = false;
        }
    }
}
