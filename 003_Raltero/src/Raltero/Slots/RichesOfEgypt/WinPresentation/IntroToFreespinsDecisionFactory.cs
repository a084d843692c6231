/*
 * Builds the decision played when the next round enters free spins: a task sequence paired with
 * IsNextRoundEnterFreespinsCondition as its only condition. The sequence mixes container-created
 * tasks, whose Inject methods run, with three TaskFactory tasks, each built from a start type and
 * an abort type. Tasks added with a second argument are chained to that earlier-added task, so the
 * sequence forms a branching chain.
 */
namespace Raltero.Slots.RichesOfEgypt.WinPresentation {
    using Sequences;
    using Sequences.Decisions;
    using Sequences.Conditions;
    using Raltero.Slots.WinPresentation.Features.AllWinningSymbols;
    using Raltero.Slots.WinPresentation.Features.WinCountUp;
    using Audio.Tasks;
    using GameFeatures.Autoplay;
    using GameFeatures.ExpandingWild;
    using Raltero.Slots.WinPresentation.System.Tasks;
    using GameFeatures.RevealingScatter;
    using RichesOfEgypt.Transitions;
    using Raltero.Slots.GameFeatures.Freespins.Conditions;
    using Zenject;

    using Raltero.Slots.WinPresentation.Features.WinLines;

    public class IntroToFreespinsDecisionFactory {
        private IInstantiator instantiator;
        private TaskFactory factory;

        [Inject]
        public void Initialize(IInstantiator instantiator, TaskFactory taskFactory) {
            this.instantiator = instantiator;
            this.factory = taskFactory;
        }

        public IDecision Create() {
            return new Decision(CreateSequence(), CreateConditionList());
        }

        private TaskSequence CreateSequence() {
            TaskSequence sequence = new TaskSequence();

            ITask expandWildsTask = instantiator.Instantiate<ExpandWinnigWildsTask>();
            ITask clearWilds = instantiator.Instantiate<ClearExpandedWildsTask>();
            ITask pauseBGMTask = instantiator.Instantiate<PauseBackgroundMusicTask>();
            ITask showWinningLinesTask = factory.CreateExecuteAsyncTask<StartWinLines, AbortWinLinesPresentation>();
            ITask showWinningSymbolsTask = factory.CreateExecuteAsyncTask<ShowAllWinningSymbols, AbortAllWinningSymbolsPresentation>();
            ITask showIntroTask = instantiator.Instantiate<ShowRevealingScatterTask>();
            ITask hideKeypadTask = instantiator.Instantiate<HideKeypadTask>();
            ITask playFreespinsIntroTask = instantiator.Instantiate<PlayFreespinsIntroTask>();
            ITask showFreespinsAwardedTask = instantiator.Instantiate<ShowFreespinsAwardedTask>();
            ITask showCountUpTask = factory.CreateExecuteAsyncTask<TriggerWinCountUp, CancelWinCountUp>();
            ITask resumeBGMTask = instantiator.Instantiate<ResumeBackgroundMusicTask>();
            ITask disableAutoSpin = instantiator.Instantiate<DisableAutoSpinTask>();
            ITask showTotalMultiplierTask = instantiator.Instantiate<ShowAllWinMultiplierTask>();
            ITask showKeypadTask = instantiator.Instantiate<ShowFreespinsKeypadTask>();
            ITask showFsTotalWinTask = instantiator.Instantiate<ShowFreeSpinsTotalWinTask>();

            // These three are added with no predecessor: the win count-up, disabling autoplay and
            // expanding the winning wilds.
            sequence.AddTask(showCountUpTask);
            sequence.AddTask(disableAutoSpin);
            sequence.AddTask(expandWildsTask);

            // Winning symbols follow the wild expansion, and win lines follow the symbols; the
            // music pause and the revealing scatter both hang off the lines.
            sequence.AddTask(showWinningSymbolsTask, expandWildsTask);
            sequence.AddTask(showWinningLinesTask, showWinningSymbolsTask);
            sequence.AddTask(pauseBGMTask, showWinningLinesTask);
            sequence.AddTask(showIntroTask, showWinningLinesTask);

            // Hiding the keypad follows the scatter reveal and leads into the free-spins intro,
            // whether hot mode or normal.
            sequence.AddTask(hideKeypadTask, showIntroTask);
            sequence.AddTask(playFreespinsIntroTask, hideKeypadTask);
            // Four tasks hang off the free-spins intro: the awarded display, clearing the wilds,
            // resuming the music and the total multiplier.
            sequence.AddTask(showFreespinsAwardedTask, playFreespinsIntroTask);
            sequence.AddTask(clearWilds, playFreespinsIntroTask);
            sequence.AddTask(resumeBGMTask, playFreespinsIntroTask);

            sequence.AddTask(showTotalMultiplierTask, playFreespinsIntroTask);
            // The free-spins keypad and then the free-spins total win come last, after the
            // multiplier.
            sequence.AddTask(showKeypadTask, showTotalMultiplierTask);
            sequence.AddTask(showFsTotalWinTask, showKeypadTask);

            return sequence;
        }

        private ICondition[] CreateConditionList() {
            // This one condition alone gates the decision.
            return new ICondition[] { instantiator.Instantiate<IsNextRoundEnterFreespinsCondition>() };
        }
    }
}
