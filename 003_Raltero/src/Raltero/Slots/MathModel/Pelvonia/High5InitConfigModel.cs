/*
 * Holds the parsed init response and returns reel strips for the current game mode, using the base
 * strips when no bonus strips were sent. Init must run before Populate, because Populate forwards
 * paylines to the injected paylines model.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.GameStates;
using Raltero.Slots.MathModel.Pelvonia.VO;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Pelvonia.Symbols;
using Zenject;

namespace Raltero.Slots.MathModel.Pelvonia
{
    public class High5InitConfigModel : IHigh5InitConfigModel
    {
        private ISpinDataProvider spinDataProvider;
        private IPaylinesModel _paylinesModel;
        private High5InitResponseVO initResponse;

        public High5InitResponseVO GetInitResponse()
        {
            return initResponse;
        }

        /// <summary>
        /// Keeps the response reference as given. Paylines reach the paylines model only when
        /// present.
        /// </summary>
        public void Populate(High5InitResponseVO initResponse)
        {
            this.initResponse = initResponse;
            if (initResponse.Paylines != null)
            {
                _paylinesModel.Populate(
                    initResponse.Paylines);
            }
        }

        public List<string> GetReplacementSymbolsList()
        {
            return replacementsList;
        }

        /// <summary>
        /// Any game state other than the base-game string gets the bonus strips. Those become the
        /// base strips when the bonus strips are null or empty.
        /// </summary>
        public List<List<int>> GetReelStrips()
        {
            if (spinDataProvider.GameState == GameModeEnum.BASEGAME.ToString())
            {
                return initResponse.ReelStrips;
            }

            return GetBonusReelStrips();
        }

        public List<List<int>> GetBonusReelStrips()
        {
            return (initResponse.BonusReelStrips != null && initResponse.BonusReelStrips.Count > 0) ? initResponse.BonusReelStrips : initResponse.ReelStrips;
        }

        public List<List<int>> GetBasegameReelStrips()
        {
            return initResponse.ReelStrips;
        }

        [Inject]
        public void Init(Raltero.Slots.Services.Providers.ISpinDataProvider spinDataProvider,
            List<High5ReplacementSymbol> replacementsList, IPaylinesModel paylinesModel)
        {
            this.spinDataProvider = spinDataProvider;
            foreach (High5ReplacementSymbol symbol in replacementsList)
            {
                // Names are appended to the list created at the field, so
                // GetReplacementSymbolsList hands out this same instance.
                this.replacementsList.Add(symbol.Name);
            }
            _paylinesModel = paylinesModel;
        }

        private readonly List<string> replacementsList = new List<string>();
    }
}
