/*
 * Pairs a gift game type with a weight for use in a weighted list; both values are fixed at
 * construction and exposed read-only.
 */
namespace JackpotBoogie
{
    public class GiftItem : IWeightedListItem
    {
        private float _weight;
        private GiftGameType _type;
        public GiftItem(GiftGameType type, float weight)
        {
            _type = type;
            _weight = weight;
        }

        public GiftGameType type
        {
            get { return _type; }
        }
        public float weight
        {
            get { return _weight; }
        }
    }
}
