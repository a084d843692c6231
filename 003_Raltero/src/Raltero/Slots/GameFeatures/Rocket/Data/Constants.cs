/*
 * Rocket enums: eight directions listed clockwise from UP, and a single rocketWild member.
 */
namespace Raltero.Slots.GameFeatures.Rocket.Data {

    public enum RocketDirection
    {
        UP,
        UP_RIGHT,
        RIGHT,
        DOWN_RIGHT,
        DOWN,
        DOWN_LEFT,
        LEFT,
        UP_LEFT
    }

    public enum RocketWildEnum{
        rocketWild
    }
}
