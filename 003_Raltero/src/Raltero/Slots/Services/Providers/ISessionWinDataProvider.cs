/*
 * Gives the total won over the session as a long amount.
 */
namespace Raltero.Slots.Services.Providers {

    public interface ISessionWinDataProvider {
        long TotalSessionWin { get; }
    }
}
