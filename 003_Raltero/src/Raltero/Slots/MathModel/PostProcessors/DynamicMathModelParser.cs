/*
 * Init-response postprocessor that copies the math model name, segment and leg from the raw data
 * into the shared remote config. When a group of keys is missing, it logs a handled exception
 * instead of failing.
 */
using System;
using System.Collections.Generic;
using Raltero.Common.Logger;
using Raltero.Modules.Games;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Zenject;

namespace Raltero.Slots.MathModel.PostProcessors
{
    public class DynamicMathModelParser : IInitParserPostprocessor
    {
        private PublishDynamicMathModelSignal _dynamicMathModelSignal;
        private RemoteConfigVO _remoteConfigVO;

        /// <summary>
        /// Init must run before Parse, which writes into the injected config.
        /// </summary>
        [Inject]
        public void Init(RemoteConfigVO remoteConfigVO)
        {
            _remoteConfigVO = remoteConfigVO;
        }

        public void Parse(Dictionary<string, object> data)
        {
            // The math model name overwrites both GameId and UpdatedMathModel, so any code that
            // reads GameId from this config afterwards gets the new value.
            if (data.ContainsKey(IncomingMathModelName))
            {
                var gameId = data[IncomingMathModelName].ToString();
                _remoteConfigVO.GameId = gameId;
                _remoteConfigVO.UpdatedMathModel = gameId;
            }
            else
            {
                RalteroLog.LogHandledException(new Exception(IncomingMathModelName+ " Key  Not found "));
            }
            
            // Segment and leg are written only together; if either key is missing, neither value
            // changes.
            if(data.ContainsKey(segmentName) && data.ContainsKey(legName))
            {
                _remoteConfigVO.SegmentName = data[segmentName].ToString();
                _remoteConfigVO.LegName = data[legName].ToString();
            }
            else
            {
                RalteroLog.LogHandledException(new Exception(segmentName +" , " + legName + " Key  Not found "));
            }
        }

        private readonly string IncomingMathModelName = "mathModelName";
        private readonly string legName = "legName";
        private readonly string segmentName = "segmentName";
    }
}
