/*
 * Builds the decision for a round with a win, whose only condition is HasWin, together with its
 * chained task sequence, which uses the base-game music. The keypad is set to win-presentation
 * mode and the skip button is disabled before only the winning wilds expand. A big win then gets
 * its voice, its music and a win display without count-up. Otherwise the count-up runs after the
 * symbol and five-of-a-kind displays, and game-session completion is chained to that count-up.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Audio.Tasks;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameIntegration.Tasks;
using Raltero.Slots.Keypad;
using Raltero.Slots.RichesOfEgypt.Transitions;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Sequences.Decisions;
using Raltero.Slots.Sequences.Tasks.Executables;
using Raltero.Slots.WinPresentation.Features.AllWinningSymbols;
using Raltero.Slots.WinPresentation.Features.BigWin;
using Raltero.Slots.WinPresentation.Features.Conditions;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinPresentation.System.Tasks;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.WinPresentation
{
    public class HasWinDecisionFactory
    {
        IInstantiator instantiator;
        TaskFactory factory;

        RandomAudioClipProvider bigWinVoiceOver;
        RandomAudioClipProvider allWinVoiceOver;
        IAudioClipModel audioClipModel;

        [Inject]
        public void Initialize(IInstantiator instantiator, TaskFactory taskFactory, [Inject(Id = "BigWin")] RandomAudioClipProvider bigWinVoice, 
            [Inject(Id = "AllWin")] RandomAudioClipProvider allWinVoice, IAudioClipModel audioClipModel)
        {
            this.instantiator = instantiator;
            this.factory = taskFactory;
            this.allWinVoiceOver = allWinVoice;
            this.bigWinVoiceOver = bigWinVoice;
            this.audioClipModel = audioClipModel;
        }

        TaskSequence CreateTasks()
        {
            var sequence = new ConditionalTaskSequence();
            var showBigWin = instantiator.Instantiate<ShowBigWinTask>();
            var bgm = instantiator.Instantiate<PlayBGMTask>(new AudioClipProvider(GetBGM));
            var bigWin = instantiator.Instantiate<PlayAudioClipTask>(new AudioClipProvider(bigWinVoiceOver.GetRandomVoice));
            var expandWinningWildsTask = instantiator.Instantiate<ExpandWinnigWildsTask>();
            var clearWildsTask = instantiator.Instantiate<ClearExpandedWildsTask>();
            var showWinningSymbols = factory.CreateExecuteAsyncTask<ShowAllWinningSymbols, AbortAllWinningSymbolsPresentation>();
            var fiveOfAKindTask = instantiator.Instantiate<ShowFiveOfAKindTask>();
            var showWinLines = factory.CreateExecuteAsyncTask<StartWinLines, AbortWinLinesPresentation>();
            var showWin = factory.CreateExecuteAsyncTask<TriggerWinCountUp, CancelWinCountUp>();
            var showWithoutCountUp = instantiator.Instantiate<ShowWinWithoutCountupTask>();
            var allWinVoice = instantiator.Instantiate<PlayAudioClipTask>(new AudioClipProvider(allWinVoiceOver.GetRandomVoice));
            var setKeypadTask = instantiator.Instantiate<SetKeypadWinPresentationModeTask>();
            // Two separate DisableSkipButton tasks, one before the wilds expand and one after the
            // win lines, with the skip button enabled in between, after the five-of-a-kind
            // display.
            var disableSkipButtonDuringWinsTask = factory.CreateExecuteSyncTask<DisableSkipButton>();
            var enableSkipButtonDuringFiveOfAKindTask = factory.CreateExecuteSyncTask<EnableSkipButton>();
            var disableSkipButtonDuringLinesTask = factory.CreateExecuteSyncTask<DisableSkipButton>();
            var gameSessionCompleteTask = instantiator.Instantiate<DispatchGameSessionCompletedTask>();
            // Shared by the no-count-up display and, negated, by the count-up, so both are tied to
            // one check.
            var bigWinCondition = instantiator.Instantiate<HasBigWinCondition>();
            
            sequence.AddTask(setKeypadTask);
            sequence.AddTask(disableSkipButtonDuringWinsTask, (ITask) setKeypadTask);
            sequence.AddTask(expandWinningWildsTask, (ITask) disableSkipButtonDuringWinsTask);
            sequence.AddTask(showBigWin, (ITask) expandWinningWildsTask);
            // Chained to the wild expansion like the big-win display, so the two start together.
            sequence.AddTask(bigWin, (ITask) expandWinningWildsTask, CreatePlayBigWinVoiceCondition());
            sequence.AddTask(bgm, (ITask) showBigWin, CreatePlayBGMCondition());
            sequence.AddTask(allWinVoice, (ITask)showBigWin, CreateVoiceOverCondition());
            // Winning symbols are shown only when more than one line wins; the five-of-a-kind
            // display is chained after them.
            sequence.AddTask(showWinningSymbols, (ITask) showBigWin, CreateHasMoreThanOneWinLineCondition());
            sequence.AddTask(showWithoutCountUp, (ITask) showBigWin, bigWinCondition);
            sequence.AddTask(fiveOfAKindTask, (ITask) showWinningSymbols);
            sequence.AddTask(enableSkipButtonDuringFiveOfAKindTask, (ITask) fiveOfAKindTask);
            // The win lines and, without a big win, the count-up both follow the five-of-a-kind
            // display.
            sequence.AddTask(showWinLines, (ITask) fiveOfAKindTask);
            sequence.AddTask(showWin, (ITask) fiveOfAKindTask, new Not(bigWinCondition));
            sequence.AddTask(disableSkipButtonDuringLinesTask, (ITask) showWinLines);
            // Expanded wilds are cleared, and the skip button is disabled again, once the win
            // lines finish.
            sequence.AddTask(clearWildsTask, (ITask) showWinLines);
            sequence.AddTask(gameSessionCompleteTask, (ITask) showWin);
            
            return sequence;
        }
        
        /// <summary>
        /// Requires a win of at least the bet, no big win, and more than one winning line; a
        /// single-line win equal to the bet gets no voice-over.
        /// </summary>
        ICondition CreateVoiceOverCondition()
        {
            return new And(
                instantiator.Instantiate<TotalWinEqualOrBiggerThanBetCondition>(),
                new Not(instantiator.Instantiate<HasBigWinCondition>()),
                instantiator.Instantiate<HasMoreThanOneWinLine>());
        }
        
        /// <summary>
        /// Base-game music, played after a big win.
        /// </summary>
        AudioClip GetBGM()
        {
            return audioClipModel.GetAudioClip(TransitionAudio.Basegame);
        }
        
        ICondition CreatePlayBigWinVoiceCondition()
        {
            return instantiator.Instantiate<HasBigWinCondition>(); 
        }
 
        ICondition CreateHasMoreThanOneWinLineCondition()
        {
            return instantiator.Instantiate<HasMoreThanOneWinLine>(); 
        }
        
        ICondition CreatePlayBGMCondition()
        {
            return instantiator.Instantiate<HasBigWinCondition>(); 
        }
        
        /// <summary>
        /// Unlike the free-spin win decision, no IsFreespins condition is listed here.
        /// </summary>
        ICondition[] CreateConditions()
        {
            return new ICondition[]
            {
                instantiator.Instantiate<HasWinCondition>()
            };
        }

        /// <summary>
        /// Each call builds new tasks and conditions through the container.
        /// </summary>
        public IDecision Create()
        {
            return new Decision(CreateTasks(), CreateConditions());
        }
    }
}
