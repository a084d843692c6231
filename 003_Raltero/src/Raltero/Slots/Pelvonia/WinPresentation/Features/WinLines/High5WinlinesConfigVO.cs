using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Serializable settings for the Pelvonia win-line presentation, shared by the model and the
    /// minor-win condition.
    /// </summary>
    [System.Serializable]
    public class High5WinlinesConfigVO
    {
        /// <summary>
        /// Defines whether or not the game should darken the other symbols when we animate the bonus symbol during win lines animation.
        /// </summary>
        [Tooltip("Defines whether or not the game should darken the other symbols when we animate the bonus symbol during win lines animation.")]
        [SerializeField] public bool showDarkOverlayForFreeGamesSymbol;

        [SerializeField] public AudioClip bonusSymbolsIntroMusic;

        /// <summary>
        /// Default values apply only when Unity deserializes the object or the parameterless
        /// constructor is used. The four-argument constructor replaces them with its arguments.
        /// </summary>
        [SerializeField] public List<string> minorSymbolsIds = new List<string> { "EE", "FF", "GG", "HH" };

        [SerializeField] public string bonusSymbolId = "FG";

        /// <summary>
        /// The wild symbol ids are never set by the constructor, so they keep the serialized
        /// values.
        /// </summary>
        [SerializeField] public string wildSymbolIdBasegame;

        [SerializeField] public string wildSymbolIdFreegames;

        public High5WinlinesConfigVO(List<string> minorSymbolsIds, string bonusSymbolId, bool showDarkOverlayForFreeGamesSymbol, AudioClip bonusSymbolsIntroMusic)
        {
            this.minorSymbolsIds = minorSymbolsIds;
            this.bonusSymbolId = bonusSymbolId;
            this.showDarkOverlayForFreeGamesSymbol = showDarkOverlayForFreeGamesSymbol;
            this.bonusSymbolsIntroMusic = bonusSymbolsIntroMusic;
        }

        public High5WinlinesConfigVO()
        {
        }
    }

}
