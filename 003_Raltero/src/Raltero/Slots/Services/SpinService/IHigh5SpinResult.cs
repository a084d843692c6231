using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Parsers;

namespace Raltero.Slots.Services.SpinService {
    /// <summary>
    /// Gives the current Pelvonia spin record.
    /// </summary>
    public interface IHigh5SpinResult {
        SpinRecord GetCurrentHigh5SpinRecord();
    }
}
