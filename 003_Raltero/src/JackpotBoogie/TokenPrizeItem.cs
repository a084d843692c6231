/*
 * Holds an integer bet multiplier and its weight for a weighted prize list such as TokenPrizeSet;
 * both are set once in the constructor.
 */
namespace JackpotBoogie
{
    public class TokenPrizeItem : IWeightedListItem
    {
        private float _weight;
        private int _betMultiplier;
        public TokenPrizeItem(int betMultiplier, float weight)
        {
            _betMultiplier = betMultiplier;
            _weight = weight;
        }

        public int betMultiplier
        {
            get { return _betMultiplier; }
        }
        public float weight
        {
            get { return _weight; }
        }
    }
}
