/*
 * Lists twelve reel symbols, each a one-letter member with a readable Description attribute.
 * Enum.ToString returns the letter, so display text has to come from the attribute. Values run 0
 * to 11 in the listed order, not alphabetically.
 */
using System.ComponentModel;
using UnityEngine;

namespace Raltero.Slots.RichesOfEgypt.Symbols {
    public enum EgyptAvailableSymbols {
        [Description( "Wild" )]         Z,
        [Description( "Cleopatra" )]    B,
        [Description( "Eye of horus" )] C,
        [Description( "Bird" )]         D,
        [Description( "Ankh" )]         E,
        [Description( "A" )]            A,
        [Description( "K" )]            K,
        [Description( "Q" )]            Q,
        [Description( "J" )]            J,
        [Description( "Ten" )]          T,
        [Description( "Nine" )]         N,
        [Description( "Bonus" )]        S
    }
}
