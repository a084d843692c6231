/*
 * Fills the slot models from the loosely typed server init dictionary, whose values are nested
 * dictionaries, lists of objects and strings, and casts each value to the shape it expects. The
 * steps run in order: reel strips or placeholder strips from an optional random config, then
 * default stops, bet settings, paytable and paylines. The base class runs postprocessors after all
 * of them. The reelStrips, paytable and paylines keys are read in every case, even when the random
 * config replaces the strips. The baseBet and allowedMultipliers keys are read only when the coin
 * value config asks for server bet data.
 */
using System.Collections.Generic;
using System.Linq;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Parsers;
using Zenject;

namespace Raltero.Slots.MathModel
{
    public class SlotsInitParser : InitParser
    {
        /// <summary>
        /// Keys of the init dictionary. Amount and Pay are keys inside each paytable entry, not at
        /// the top level.
        /// </summary>
        public const string Amount = "amount";
        public const string Pay = "pay";
        public const string Paytable = "paytable";
        public const string Paylines = "paylines";
        public const string Basebet = "baseBet";
        public const string Allowedmultipliers = "allowedMultipliers";
        public const string Reelstrips = "reelStrips";
        public const string Defaultreelstops = "defaultReelStops";
        private readonly IReelsModel _reelsModel;
        private readonly IAvailableCoinValuesConfigVO _availableCoinValuesConfigVO;
        private readonly IPaytableModel _paytableModel;
        private readonly IPaylinesModel _paylinesModel;

        /// <summary>
        /// Null unless bound. When present, it switches both reel population and the sizing of
        /// random default stops.
        /// </summary>
        private RandomMathModelConfigVO _randomMathModelConfigVo;
        
        public SlotsInitParser(IReelsModel reelsModel,
                               IAvailableCoinValuesConfigVO availableCoinValuesConfigVO,
                               IPaytableModel paytableModel,
                               IPaylinesModel paylinesModel,
                               [InjectOptional] List<IInitParserPostprocessor> parserPostprocessors, 
                               [InjectOptional] RandomMathModelConfigVO randomMathModelConfigVo) : base(parserPostprocessors)
        {
            _paytableModel = paytableModel;
            _paylinesModel = paylinesModel;
            _reelsModel = reelsModel;
            _availableCoinValuesConfigVO = availableCoinValuesConfigVO;
            _randomMathModelConfigVo = randomMathModelConfigVo;
        }

        protected override void PopulateCommonModels(Dictionary<string, object> data)
        {
            // When a random config is bound, it replaces the server reel strips, and random default
            // stops are sized from it too.
            if (_randomMathModelConfigVo != null)
            {
                PopulateReelsWithRandomMathModelConfig();
            }
            else
            {
                PopulateReelsModel(data);
            }
            // Default stops come after the strips are added, but their lengths are read from the
            // data or the random config, not from the reels model.
            PopulateDefaultReelStops(data);
            PopulateAvailableCoinValuesConfig(data);
            PopulatePaytableModel(data);
            PopulatePaylinesModel(data);
        }

        /// <summary>
        /// For every listed grid id, this builds NumberOfReels reels of NumberOfSymbolsPerReel
        /// copies of RandomSymbolId. For example, 5 and 3 give five 3-symbol strips of one symbol.
        /// A count of zero yields empty arrays.
        /// </summary>
        private void PopulateReelsWithRandomMathModelConfig()
        {
            foreach (var reelGridId in _randomMathModelConfigVo.ReelGridIds)
            {
                var reelSymbolProviders = new List<ReelSymbolsProvider>();

                for (int j = 0; j < _randomMathModelConfigVo.NumberOfReels; j++)
                {
                    var reelSymbols = new List<string>();
                    for (int k = 0; k < _randomMathModelConfigVo.NumberOfSymbolsPerReel; k++)
                    {
                        reelSymbols.Add(_randomMathModelConfigVo.RandomSymbolId);
                    }
                    reelSymbolProviders.Add(new ReelSymbolsProvider(reelSymbols.ToArray()));
                }
                _reelsModel.AddReelGridReelSymbols(reelGridId, reelSymbolProviders.ToArray());
            }
        }

        private void PopulatePaytableModel(Dictionary<string, object> data)
        {
            var paytableData =
                data[Paytable] as Dictionary<string, object>;

            // Paytable maps each symbol id to a list of entries whose amount and pay arrive as
            // numeric strings. For example, amount "3" with pay "50" becomes PaytableSymbolVO(3,
            // 50). Values that are not strings become null through the as cast and cannot be
            // parsed.
            var paytableConfigVo = paytableData.ToDictionary(key => key.Key,
                value => (value.Value as List<object>).Cast<Dictionary<string,object>>().Select(x =>
                    new PaytableSymbolVO(int.Parse(x[Amount] as string), int.Parse(x[Pay] as string))).ToList());

            _paytableModel.Populate(paytableConfigVo);
        }

        private void PopulatePaylinesModel(Dictionary<string, object> data)
        {
            var paylines = ParserTypes.ListList<int>(data, Paylines);

            // Each inner payline list of ints becomes one array before the model is populated.
            _paylinesModel.Populate(paylines.Select(x => x.ToArray()).ToList());
        }

        private void PopulateAvailableCoinValuesConfig(Dictionary<string, object> data)
        {
            // Runs only when the config wants server bet data. It turns on the configured base
            // bet, takes it from baseBet and replaces the coin values with allowedMultipliers.
            // Convert.ToInt32 accepts a boxed number or a numeric string, so both 2L and "2" give
            // 2.
            if (_availableCoinValuesConfigVO.GetBetDataFromServer())
            {
                _availableCoinValuesConfigVO.SetShouldUseConfiguredBaseBet(true);
                _availableCoinValuesConfigVO.SetConfiguredBaseBet(System.Convert.ToInt32(data[Basebet]));
                var coinValues =
                    (data[Allowedmultipliers] as List<object>).Select(x => System.Convert.ToInt32(x)).ToList();

                _availableCoinValuesConfigVO.SetCoinValues(coinValues);
            }
        }

        private void PopulateReelsModel(Dictionary<string, object> data)
        {
            // Each reelStrips entry maps a grid name to a list of reels, and each reel is a list
            // of symbol strings. For example, base with [["A","B"],["C"]] adds grid base with
            // reels of 2 and 1 symbols.
            var reelStripsData = data[Reelstrips] as Dictionary<string, object>;

            foreach (var reelMap in reelStripsData)
            {
                var reelSymbols = (reelMap.Value as List<object>).Select(reelSymbols =>
                {
                    var symbols = reelSymbols as List<object>;
                    return new ReelSymbolsProvider(symbols.Cast<string>().ToArray());
                }).ToArray();

                _reelsModel.AddReelGridReelSymbols(reelMap.Key, reelSymbols);
            }
        }

        private void PopulateDefaultReelStops(Dictionary<string, object> data)
        {
            // Random stops are sized from the first reelStrips entry, or from the random config's
            // reel and symbol counts when it is bound.
            var reelStrips =
                (data[Reelstrips] as Dictionary<string, object>).FirstOrDefault();
            // reelStrips must be present and non-empty even with the random config bound, because
            // the value of its first entry is cast and enumerated here unconditionally.
            var reelStripsSymbols = (reelStrips.Value as List<object>).Select(x => x as List<object>).ToList();

            // Stops sent by the server take precedence over random ones.
            if (data.ContainsKey(Defaultreelstops))
            {
                var defaultReelStops = ParserTypes.List<int>(data, Defaultreelstops);
                _reelsModel.SetDefaultReelStops(defaultReelStops);
            }
            else
            {
                var randomReelStops = new List<int>();

                // With the random config, every reel has the same length: 5 reels of 3 give five
                // stops in 0..2. Otherwise each stop stays within its strip of the first grid, so
                // lengths 30 and 32 give stops in 0..29 and 0..31.
                var reelStripLengths = _randomMathModelConfigVo != null
                    ? Enumerable.Repeat(_randomMathModelConfigVo.NumberOfSymbolsPerReel, _randomMathModelConfigVo.NumberOfReels)
                    : reelStripsSymbols.Select(reelStrip => reelStrip.Count);

                foreach (var reelStripLength in reelStripLengths)
                {
                    var randomReelStop = UnityEngine.Random.Range(0, reelStripLength);
                    randomReelStops.Add(randomReelStop);
                }

                _reelsModel.SetDefaultReelStops(randomReelStops);
            }
        }


    }
}
