/*
 * Loads the math model from a string injected under id MATH_MODEL_XML and parses it
 * asynchronously. When parsing finishes, it adds each reel grid's symbol providers to the reels
 * model, sets the current base bet and picks random default reel stops, then completes. The
 * injected Initialize must run before Execute, since Execute uses the parser and data it stores.
 */
using Raltero.Slots.Reels.Models;
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;
using Zenject;
using Raltero.Slots.Bets;
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.MathModel
{
    [SPKTask("LoadMathModel")]
    public class LoadMathModelTask : AbstractTask
    {
        private const string baseGame = "BASEGAME";

        private string mathModelData;
        private IReelsModel reelsModel;
        private IMathModelParser mathModelParser;
        private IBetModel betModel;

        [Inject]
        public void Initialize(IReelsModel reelsModel, IMathModelParser mathModelParser, IBetModel betModel, [Inject(Id = "MATH_MODEL_XML")] string mathModelData)
        {
            this.reelsModel = reelsModel;
            this.mathModelParser = mathModelParser;
            this.betModel = betModel;
            this.mathModelData = mathModelData;
        }

        public override void Execute()
        {
            mathModelParser.Parse(mathModelData, OnParseCompleted);
        }

        private void OnParseCompleted(MathModelVO vo)
        {
            PopulateReelGridModel(vo);
            PopulateBetModel(vo);
            SetDefaultReelPositions(vo);
            Complete();
        }

        private void PopulateReelGridModel(MathModelVO parsedVo)
        {
            var data = parsedVo.symbolsProviderMap;

            foreach (string name in data.Keys)
            {
                reelsModel.AddReelGridReelSymbols(name, data[name]);
            }
        }

        private void SetDefaultReelPositions(MathModelVO parsedVo)
        {
            var symbolsProviderMap = parsedVo.symbolsProviderMap;
            var randomReelStops = new List<int>();

            // Only the first grid in the map's enumeration order sizes the stops. With an empty
            // map, the default pair has a null Value, so no default stops are set.
            var byDefaultReelCopy = symbolsProviderMap.FirstOrDefault();

            if (byDefaultReelCopy.Value != null)
            {
                foreach (ReelSymbolsProvider reelSymbolsProvider in byDefaultReelCopy.Value)
                {
                    // The int overload of Range excludes its maximum, so a reel of 30 symbols gets
                    // a stop from 0 to 29.
                    randomReelStops.Add(UnityEngine.Random.Range(0, reelSymbolsProvider.Size));
                }
                reelsModel.SetDefaultReelStops(randomReelStops);
            }
        }

        private void PopulateBetModel(MathModelVO parsedVo)
        {
            betModel.CurrentBaseBet = parsedVo.BaseBet;
        }
    }
}
