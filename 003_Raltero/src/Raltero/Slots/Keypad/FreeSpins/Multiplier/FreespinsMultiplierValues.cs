/*
 * Single-member enum; the trailing comma after multiplier adds no member.
 */
namespace Raltero.Slots.Keypad.Freespins.Multiplier {

    public enum FreespinsMultiplierValues
    {
        multiplier,
    }
}
