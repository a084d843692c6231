/*
 * Read-only session and bonus win totals as longs, plus a win given as a float multiple of bet.
 */
namespace Games.ScriptsOnly.Scripts.Services.Providers
{
    public interface ISessionWinDataWofVegasHelper
    {
        long    TotalSessionWin { get; }
        long    BonusWin        { get; }
        float   WinAsMultipleOfBet { get; }
    }
}
