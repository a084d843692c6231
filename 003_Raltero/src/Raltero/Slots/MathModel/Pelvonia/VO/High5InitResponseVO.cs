/*
 * Read-only holder for the init response. The constructors store the given lists as references,
 * and the properties return them without copying, except Paylines. The parameterless and
 * strip-only constructors give empty lists for anything not passed, which the config model and
 * load task treat as having no bonus strips.
 */
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.MathModel.Pelvonia.VO
{
    public class High5InitResponseVO
    {
        private int responseId;
        private bool success;
        private int errorCode;
        private List<List<int>> bonusReelStrips;
        private List<List<int>> reelStrips;
        private List<int> defaultBonusReelStops;
        private List<int> defaultReelStops;
        private List<High5SymbolVO> symbols;
        private List<List<int>> paylines;

        /// <summary>
        /// Parameter order differs from the field order: errorCode comes first, then responseId.
        /// </summary>
        public High5InitResponseVO(int errorCode, int responseId, List<List<int>> reelStrips,
            List<int> defaultReelStops, bool success, List<List<int>> bonusReelStrips, List<int> defaultBonusReelStops, List<High5SymbolVO> symbols, List<List<int>> paylines)
        {
            this.errorCode = errorCode;
            this.responseId = responseId;
            this.reelStrips = reelStrips;
            this.defaultReelStops = defaultReelStops;
            this.success = success;
            this.bonusReelStrips = bonusReelStrips;
            this.defaultBonusReelStops = defaultBonusReelStops;
            this.symbols = symbols;
            this.paylines = paylines;
        }

        public High5InitResponseVO()
        {
            // The default bonus strip set is empty, so the fallback to base strips
            // applies to it.
            bonusReelStrips = new List<List<int>>();
            reelStrips = new List<List<int>>();
            defaultBonusReelStops = new List<int>();
            defaultReelStops = new List<int>();
            symbols = new List<High5SymbolVO>();
            paylines = new List<List<int>>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so bonus strips, stops, symbols and
        /// paylines start empty, and success, errorCode and responseId keep their default values.
        /// </summary>
        public High5InitResponseVO(List<List<int>> reelStrips) : this()
        {
            this.reelStrips = reelStrips;
        }

        public High5InitResponseVO(List<List<int>> reelStrips, List<List<int>> bonusReelStrips) : this()
        {
            this.reelStrips = reelStrips;
            this.bonusReelStrips = bonusReelStrips;
        }

        /// <summary>
        /// May be null when the full constructor received null.
        /// </summary>
        public List<List<int>> BonusReelStrips => bonusReelStrips;

        public List<int> DefaultBonusReelStops => defaultBonusReelStops;

        public List<int> DefaultReelStops => defaultReelStops;

        public int ErrorCode => errorCode;

        public List<List<int>> ReelStrips => reelStrips;

        public int ResponseId => responseId;

        public bool Success => success;

        public List<High5SymbolVO> Symbols => symbols;
        
        /// <summary>
        /// Builds a new list of int arrays on every access, so changes to the returned arrays do
        /// not reach the stored paylines.
        /// </summary>
        public List<int[]> Paylines => paylines.Select(x => x.ToArray()).ToList();
    }
}
