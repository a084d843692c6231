/*
 * Defines the WinType categories, from none through two small wins to mid and big wins. Also
 * declares a config model that switches the feature on or off. It fills fake-out weight lists and
 * win-category ranges from config dictionaries and returns them for lookup.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Features.TokenFairy {
    public enum WinType {
        eNone,
        eSmallWin_1,
        eSmallWin_2,
        eMidWin,
        eBigWin
    }
}

namespace Raltero.Slots.Features.TokenFairy.Models {
    public interface ITokenFairyConfigModel {
        void TokenFairyEnabled(bool enable);
        bool IsTokenFairyEnabled();
        void PopulateFakeOutData(Dictionary<string, List<int>> configs);
        void PopulateRewardsWinCategroy(Dictionary<string, object> configs);
        Dictionary<string, List<int>> FakeOutWeightage();
        Dictionary<WinType, WinRangeHolder> RewardsWinCategory();
    }
}
