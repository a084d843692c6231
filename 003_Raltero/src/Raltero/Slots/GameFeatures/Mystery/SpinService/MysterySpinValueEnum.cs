namespace Raltero.Slots.GameFeatures.Mystery.SpinService {
    /// <summary>
    /// Capitalized names are free spin keys and lowercase names are regular spin keys. The case
    /// must match the server.
    /// </summary>
    public enum MysterySpinValueEnum {
        Rand1, //Free Spin Base Values
        Rand2,
        Rand3,
        Rand4,
        Rand5,

        rand1, //Regular Spin Values
        rand2,
        rand3,
        rand4,
        rand5,

        stacksOnFirstReel,
    }
}
