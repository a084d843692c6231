/*
 * Declares an internal class with only an empty parameterless constructor.
 */
using Newtonsoft.Json;

namespace Raltero.Slots.GameFeatures.Mystery.SpinService
{
    class MysterySpinResultPopulator
    {
        public MysterySpinResultPopulator()
        {
        }
    }
}
