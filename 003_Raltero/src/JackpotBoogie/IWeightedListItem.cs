/*
 * An item that carries a float weight, for use in weighted lists.
 */
namespace JackpotBoogie
{
    public interface IWeightedListItem
    {
        float weight { get; }
    }
}
