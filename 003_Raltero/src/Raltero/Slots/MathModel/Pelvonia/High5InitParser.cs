/*
 * Reads the raw init dictionary into a High5InitResponseVO and hands it to the config model, where
 * later tasks read it. The class fills in InitParser's PopulateCommonModels hook. Any
 * postprocessors go to the base constructor and may be absent.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Parsers;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.MathModel.Pelvonia.VO;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.MathModel.Pelvonia
{
    public class High5InitParser : InitParser
    {
        private readonly IHigh5InitConfigModel _high5InitConfigModel;

        public High5InitParser(IHigh5InitConfigModel high5InitConfigModel,
            [InjectOptional] List<IInitParserPostprocessor> parserPostprocessors) : base(parserPostprocessors)
        {
            _high5InitConfigModel = high5InitConfigModel;
        }

        /// <summary>
        /// Keys are read by name from the payload. Reel strips and paylines are lists of lists of
        /// ints, one inner list per reel or per line.
        /// </summary>
        protected override void PopulateCommonModels(Dictionary<string, object> data)
        {
            int responseId = data.Basic<int>("responseId");
            bool success = data.Basic<bool>("success");
            int errorCode = data.Basic<int>("errorCode");
            var bonusReelStrips = data.ListList<int>("bonusReelStrips");
            var reelStrips = data.ListList<int>("reelStrips");
            var defaultBonusReelStops = data.List<int>("defaultBonusReelStops");
            var defaultReelStops = data.List<int>("defaultReelStops");
            // Each symbol entry must be a dictionary. Its "wildQuantity" value becomes the VO's
            // WildQuantity.
            var _symbols = ((data["symbols"] as List<object>).Cast<Dictionary<string, object>>())
                .Select(x =>
                {
                    var symbolId = x.Basic<int>("id");
                    var basicType = x.Basic<int>("basicType");

                    var name = x.Basic<string>("name");
                    var quantity = x.Basic<int>("quantity");
                    var wildDoublersQuantity = x.Basic<int>("wildQuantity");
                    var symbol = new High5SymbolVO(symbolId, basicType, name, quantity, wildDoublersQuantity);
                    return symbol;
                }).ToList();
            var paylines = data.ListList<int>("paylines");

            // The constructor takes errorCode before responseId, unlike the field order, so the
            // arguments are passed by position to match.
            var model = new High5InitResponseVO(errorCode, responseId, reelStrips, defaultReelStops, success, bonusReelStrips,
                defaultBonusReelStops, _symbols, paylines);
            _high5InitConfigModel.Populate(model);
        }

    }
}
