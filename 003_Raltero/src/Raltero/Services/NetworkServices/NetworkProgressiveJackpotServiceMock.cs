/*
 * Empty class with no members, base type or interface.
 */
using Frame.ProgressiveJackpotService;
using Frame.Logic;

namespace Raltero.Services.NetworkServices {
    public class NetworkProgressiveJackpotServiceMock {
    }
}
