/*
 * Holds a payout multiplier and its weight for a weighted prize list; PartyFoulBonusGame
 * multiplies the bet by it. Both are set once.
 */
namespace JackpotBoogie
{
    public class MultiplierPrizeItem : IWeightedListItem
    {
        private float _weight;
        private float _multiplier;
        public MultiplierPrizeItem(float multiplier, float weight)
        {
            _multiplier = multiplier;
            _weight = weight;
        }

        public float multiplier
        {
            get { return _multiplier; }
        }
        public float weight
        {
            get { return _weight; }
        }
    }
}
