/*
 * Builds one looper entry for each win line and starts the win highlight looper with them, then
 * completes at once. The loop keeps running until StepperStopStandardWinLoop stops it. Each entry
 * combines several parts. The line's final coordinates drive the tile WIN animation and the
 * blinking background highlight. Its pre-post-process counterpart drives the line indicators. When
 * the config asks for it, a status bar message is added, built from the payline id and the
 * formatted win value. Line order comes from WinLoopConfigVO: sorted by payline id, or as the
 * provider returns them.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperStartStandardWinLoop", Description = "Will start the standard win loop that will highlight the winlines, this need to be stopped later with StepperStopStandardWinLoop")]
    [SPKParameter("Config", typeof(WinLoopConfigVO))]
    public class StepperStartStandardWinLoopTask : AbstractTask
    {
        private readonly IWinHighlightStepperLooper _looper;
        private readonly IWinDataProvider _winDataProvider;
        private readonly List<int> _numberOfTilesPerReel;
        private readonly int _numberOfReels;
        private readonly WinLoopConfigVO _winLoopConfigVo;

        public StepperStartStandardWinLoopTask(IWinHighlightStepperLooper looper, IWinDataProvider winDataProvider,
            [Inject(Id = "NumberOfTilesPerReel")] List<int> NumberOfTilesPerReel,
            [Inject(Id = "NumberOfReels")] int NumberOfReels, WinLoopConfigVO winLoopConfigVo)
        {
            _looper = looper;
            _winDataProvider = winDataProvider;
            _numberOfTilesPerReel = NumberOfTilesPerReel;
            _numberOfReels = NumberOfReels;
            _winLoopConfigVo = winLoopConfigVo;
        }

        public override void Execute()
        {
            var builder = new WinHighlightStepperLooperVOBuilder();
            List<WinHighlightStepperLooperVO> winHighlightStepperLooperVos = new List<WinHighlightStepperLooperVO>();

            // Both lists are ordered by the same rule, so that index i in one matches index i in
            // the other. OrderBy is stable, so lines with equal ids keep the provider's relative
            // order.
            var winLines = _winLoopConfigVo.winLineOrder.Equals(WinLineOrder.LINE_ID)
                ? _winDataProvider.GetWinLines().OrderBy(x => x.PaylineID).ToList()
                : _winDataProvider.GetWinLines().ToList();
            
            var preWinPostProcLines = _winLoopConfigVo.winLineOrder.Equals(WinLineOrder.LINE_ID)
                ? _winDataProvider.GetWinLinesBeforePostProcess().OrderBy(x => x.PaylineID).ToList()
                : _winDataProvider.GetWinLinesBeforePostProcess().ToList();

            // preWinPostProcLines is indexed with the same i, so it must have at least as many
            // entries as winLines or the indexing throws.
            for (var i = 0; i < winLines.Count; i++)
            {
                var currentWinline = winLines[i];
                var currentBinaryWinline = WinLinesStepperHelper.ConvertCoordsToBinaryWinLine(currentWinline.WinCoordinates,
                    _numberOfTilesPerReel, currentWinline.SymbolID, _numberOfReels);
                var preWinPostProcLine = preWinPostProcLines[i];
                var preWinPostProcCurrentBinaryWinLine = WinLinesStepperHelper.ConvertCoordsToBinaryWinLine(preWinPostProcLine.WinCoordinates,
                    _numberOfTilesPerReel, preWinPostProcLine.SymbolID, _numberOfReels);

                // The same builder instance is reused for every line, and Build is called once per
                // iteration.
                var builderWithSettings = builder.withWinCoords(currentWinline.WinCoordinates)
                    .withTileAnimation(TileAnimation.WIN)
                    .withBinaryWinLines(currentBinaryWinline)
                    .withLineIndicators(preWinPostProcCurrentBinaryWinLine)
                    .withBlink();

                WinHighlightStepperLooperVO currentWinHighlight;
                if (_winLoopConfigVo.hasStatusMessage)
                {
                    var formattedStatusMessage = string.Format(_winLoopConfigVo.statusMessageConfig.messageTemplate,
                        currentWinline.PaylineID,
                        FormattingTools.FormatCoins(currentWinline.WinValue)).ToUpper();

                    builderWithSettings.withStatusBarMessage(_winLoopConfigVo.statusMessageConfig.id,
                        formattedStatusMessage);
                }

                currentWinHighlight = builderWithSettings.Build();
                winHighlightStepperLooperVos.Add(currentWinHighlight);
            }
           

            // An empty win line list still starts the looper, with no entries.
            _looper.Start(winHighlightStepperLooperVos);

            Complete();
        }
    }

    /// <summary>
    /// Inspector-serialized settings for the standard win loop. statusMessageConfig is read only
    /// when hasStatusMessage is true, and its id and messageTemplate then feed the status bar
    /// message.
    /// </summary>
    [global::System.Serializable]
    public class WinLoopConfigVO
    {
        [SerializeField]
        public WinLineOrder winLineOrder;

        [SerializeField]
        public InformationPhase.StatusMessages.Data.StatusMessageConfig statusMessageConfig;
        
        [SerializeField] 
        public bool hasStatusMessage;
    }
}
