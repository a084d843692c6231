/*
 * Populate takes a High5InitResponseVO. The getters return that init response, the replacement
 * symbol names, and reel strips as lists of int lists for general, bonus and base game use.
 */
namespace Raltero.Slots.MathModel.Pelvonia {
    using System.Collections.Generic;
    using VO;

    public interface IHigh5InitConfigModel {
        void Populate(High5InitResponseVO initResponse);

        High5InitResponseVO GetInitResponse();
        
        List<string> GetReplacementSymbolsList();

        List<List<int>> GetReelStrips();

        List<List<int>> GetBonusReelStrips();
        
        List<List<int>> GetBasegameReelStrips();
    }
}
