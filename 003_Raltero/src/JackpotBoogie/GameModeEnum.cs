/*
 * Distinguishes the base game mode from the respin mode.
 */
namespace JackpotBoogie
{
    public enum GameModeEnum
    {
        BASEGAME, RESPIN
    }
}
