/*
 * Turns math model JSON into a MathModelVO. The injected JSON parser deserialises the text
 * asynchronously into the nested Game classes. The callback then maps each reel grid name to an
 * array of symbol providers, one per reel, and adds the base bet. The nested classes define the
 * shape the data is read into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Json;

namespace Raltero.Slots.MathModel
{
    public class MathModelJSONParser : IMathModelParser
    {
        private IJsonParser jsonParser;

        public MathModelJSONParser(IJsonParser jsonParser)
        {
            this.jsonParser = jsonParser;
        }

        public void Parse(string json, Action<MathModelVO> onCompleted)
        {
            jsonParser.ParseAsync<Game>(json, data =>
            {
                onCompleted(OnJsonParsed(data));
            });
        }

        private MathModelVO OnJsonParsed(Game data)
        {
            // ToDictionary throws if two reel grids share a name. Reels keep their list order
            // regardless of their index field, and each reel's symbol list becomes one provider.
            var symbolsProviderMap = data.reelgrids.reelgrid.ToDictionary(rg => rg.name, rg => rg.reel.Select(x => new ReelSymbolsProvider(x.symbol.ToArray())).ToArray());
            var baseBet = data.properties.basebet;
            return new MathModelVO(symbolsProviderMap, baseBet);
        }

        public class Game
        {
            public GameProperties properties;
            public ReelGrids reelgrids;
        }

        public class GameProperties
        {
            public int basebet;
        }

        public class ReelGrids
        {
            public List<ReelGrid> reelgrid;
        }

        public class ReelGrid
        {
            public string name;
            public List<Reel> reel;
        }

        public class Reel
        {
            public int index;
            public List<string> symbol;
        }
    }
}
