/*
 * Sequence task that builds the mini-game state from the current spin result. It reads the
 * dondGame dictionary and turns each entry of its phases list into a DondGameData.Phase. The
 * fields copied are hash, offer, openCases, phaseId and phaseNumber, and myCase is read from the
 * top level. The task then hands the result to the shared controller. After that it raises the
 * optional begin event and completes synchronously.
 */
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Parsers;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDInitMiniGame")]
    public class DONDInitMiniGameTask : AbstractTask
    {
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// Optional delegate for the begin event. When it is null, no event is published and the
        /// rest of Execute runs the same way.
        /// </summary>
        private PublishMinigameBeginEvent miniGameBegin;


        /// <summary>
        /// DondInitMiniGameTask constructor
        /// </summary>
        /// <param name="spinDataProvider">SpinData provider </param>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDInitMiniGameTask(ISpinDataProvider spinDataProvider, DondMiniGameController dondMiniGameController, PublishMinigameBeginEvent _miniGameBegin)
        {
            _spinDataProvider = spinDataProvider;
            _dondMiniGameController = dondMiniGameController;
            miniGameBegin = _miniGameBegin;
        }

        public override void Execute()
        {
            // The dondGame entry must be a Dictionary<string, object>. If it is not, the as-cast
            // yields null and the phases lookup below throws NullReferenceException.
            var game = _spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.dondGame.ToString()] as Dictionary<string, object>;
            var dondGameData = new DondGameData();
            dondGameData.phases = new List<DondGameData.Phase>();

            // Phases are added in the order the spin result lists them, one Phase per list entry.
            foreach (var phaseObj in game["phases"] as List<object>)
            {
                var phase = new DondGameData.Phase();
                phase.hash = ParserTypes.Basic<string>(phaseObj as Dictionary<string, object>, "hash");
                phase.offer = ParserTypes.Basic<long>(phaseObj as Dictionary<string, object>, "offer");
                phase.openCases = ParserTypes.List<long>(phaseObj as Dictionary<string, object>, "openCases");
                phase.phaseId = ParserTypes.Basic<string>(phaseObj as Dictionary<string, object>, "phaseId");
                phase.phaseNumber = ParserTypes.Basic<int>(phaseObj as Dictionary<string, object>, "phaseNumber");

                dondGameData.phases.Add(phase);
            }

            dondGameData.myCase = ParserTypes.Basic<long>(game, "myCase");

            // The controller is initialised before the begin event and before Complete, so
            // anything reacting to either one already sees the parsed game data.
            _dondMiniGameController.Init(dondGameData);
            if(miniGameBegin!=null)
            miniGameBegin("dondGame", 0);

            Complete();
        }
    }
}
