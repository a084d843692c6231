/*
 * Condition that allows the minigame only when the provider's current minigame data has a total
 * win above zero.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Diamond.Minigame.Conditions
{
    [SPKCondition("DiamondRoyale.ShouldPlayMinigame", false)]
    public class ShouldPlayMinigameCondition : ICondition
    {
        private IMinigameDataProvider dataProvider;

        public ShouldPlayMinigameCondition(IMinigameDataProvider dataProvider)
        {
            this.dataProvider = dataProvider;
        }

        public bool isMet()
        {
            return dataProvider.Data.totalWin > 0;
        }
    }
}
