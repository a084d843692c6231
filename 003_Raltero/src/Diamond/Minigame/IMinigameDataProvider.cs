/*
 * Gives read-only access to MinigameData; the struct is returned by value.
 */
namespace Diamond.Minigame
{
    public interface IMinigameDataProvider
    {
        MinigameData Data { get; }
    }
}
