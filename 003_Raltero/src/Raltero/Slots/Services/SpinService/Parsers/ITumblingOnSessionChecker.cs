/*
 * Reports whether the current game session includes tumbling.
 */
namespace Raltero.Slots.Services.SpinService.Parsers{
    public interface ITumblingOnSessionChecker{
        bool HasTumblingOnSession();
    }
}
