/*
 * Serializable keys naming prize wheel message values: multiplier, line bet, prize win, prizes
 * remaining and total win.
 */
using System;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks {
    [Serializable]
    public enum PrizeWheelMessageArgument {
        PRIZE_MULTIPLIER,
        LINE_BET,
        PRIZE_WIN,
        PRIZES_REMAINING,
        TOTAL_WIN
    }
}
