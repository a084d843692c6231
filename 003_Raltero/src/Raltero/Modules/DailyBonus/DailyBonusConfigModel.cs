/*
 * Holds per-day streak multipliers; built without arguments the list is null, which the presenter
 * checks before showing it.
 */
using System.Collections.Generic;

namespace Raltero.Modules.DailyBonus
{
	public class DailyBonusConfigModel : IDailyBonusConfigModel
	{
        public List<double> DailyMultipliers { get; private set; }

        public DailyBonusConfigModel(List<double> dailyMultipliers = null)
        {
            DailyMultipliers = dailyMultipliers;
        }
    }
}
