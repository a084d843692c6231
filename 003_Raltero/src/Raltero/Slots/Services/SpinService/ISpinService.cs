/*
 * Requests spins with a coin value, a base bet and an optional bonus choice defaulting to -1, and
 * reports how many spin records are left.
 */
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.Services.SpinService {
    public interface ISpinService {
        int SpinRecordsLeft { get; }
        void RequestSpin(int coinValue, int basebet, int bonusChoice = -1 );
        void ClearSpinResultCache();
        GameSessionVO GetCurrentGameSession();
    }
}
