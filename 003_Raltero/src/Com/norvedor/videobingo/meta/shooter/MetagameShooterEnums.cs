/*
 * Serializable enumerations for a shooter metagame: zombie kinds and movement kinds.
 */
using System;

namespace com.norvedor.videobingo.meta.shooter
{
    [Serializable]
    public enum ZombieType
    {
        NONE = 0,
        NORMAL,
        SPEED,
        GRANNY,
        BRUTE,
        BLINK,
        TRAP,

        /// <summary>
        /// MAX follows TRAP (6), so it equals 7, the count including NONE.
        /// </summary>
        MAX
    }

    [Serializable]
    public enum MovementType
    {
        /// <summary>
        /// NONE is -1 so WALKING starts at 0 and MAX equals 3, the number of real movements.
        /// </summary>
        NONE = -1,
        WALKING = 0,
        RUNNING,
        TELEPORT,

        MAX
    }
}
