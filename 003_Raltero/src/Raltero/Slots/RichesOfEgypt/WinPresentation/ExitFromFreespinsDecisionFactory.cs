/*
 * Builds the decision for a round whose condition is that the next round exits free spins, and
 * pairs it with a conditional task sequence for that round's win presentation. In each AddTask
 * call, the first argument is the task, the second is the task it is chained after, and the
 * optional third is a condition on it. Wilds expand first, then the big-win path or the count-up
 * runs. The keypad is then hidden and the free-spin totals are reset and cleared, a reward screen
 * and outro may play, and the chain ends by restoring the keypad and music, setting total wins and
 * dispatching game-session completion.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Audio.Tasks;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.GameIntegration.Tasks;
using Raltero.Slots.Keypad;
using Raltero.Slots.RichesOfEgypt.Transitions;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Sequences.Decisions;
using Raltero.Slots.WinPresentation.Features.AllWinningSymbols;
using Raltero.Slots.WinPresentation.Features.BigWin;
using Raltero.Slots.WinPresentation.Features.Conditions;
using Raltero.Slots.WinPresentation.Features.TotalWins;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinPresentation.System.Tasks;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.WinPresentation
{
    public class ExitFromFreespinsDecisionFactory
    {
        /// <summary>
        /// Filled by Initialize through Zenject method injection; CreateTasks and the condition
        /// helpers read these, so Create needs an instance resolved through the container.
        /// </summary>
        IInstantiator instantiator;

        RandomAudioClipProvider bigWinVoiceOver;
        RandomAudioClipProvider allWinVoiceOver;
        IAudioClipModel audioClipModel;
        TaskFactory factory;

        [Inject]
        public void Initialize(IInstantiator instantiator, TaskFactory factory, 
            [Inject(Id = "BigWin")] RandomAudioClipProvider bigWinVoice, [Inject(Id = "AllWin")] RandomAudioClipProvider allWinVoice, IAudioClipModel audioModel)
        {
            this.instantiator = instantiator;
            this.allWinVoiceOver = allWinVoice;
            this.bigWinVoiceOver = bigWinVoice;
            this.audioClipModel = audioModel;
            this.factory = factory;
        }

        TaskSequence CreateTasks()
        {
            var sequence = new ConditionalTaskSequence();
            // One condition instance shared by the big-win voice and, negated, by the second
            // total-win clear, so both read the same check.
            var confirmBigWinCondition = instantiator.Instantiate<HasBigWinCondition>();

            var showBigWinTask = instantiator.Instantiate<ShowBigWinTask>();
            // The provider is given a method rather than a clip, so GetFreespinsBGM and
            // GetRandomVoice run only when the provider calls them, and each play picks its clip
            // at that point.
            var bgm = instantiator.Instantiate<PlayBGMTask>(new AudioClipProvider(GetFreespinsBGM));
            var bigWin = instantiator.Instantiate<PlayAudioClipTask>(new AudioClipProvider(bigWinVoiceOver.GetRandomVoice));
            var expandAllwildsTask = instantiator.Instantiate<ExpandAllWildsTask>();
            var showWinningSymbols = factory.CreateExecuteAsyncTask<ShowAllWinningSymbols, AbortAllWinningSymbolsPresentation>();
            var allWin = instantiator.Instantiate<ShowFiveOfAKindTask>();
            var showWin = factory.CreateExecuteAsyncTask<TriggerWinCountUp, CancelWinCountUp>();
            var allWinVoice = instantiator.Instantiate<PlayAudioClipTask>(new AudioClipProvider(allWinVoiceOver.GetRandomVoice));
            var pauseBGM = instantiator.Instantiate<PauseBackgroundMusicTask>();
            var resumeBGM = instantiator.Instantiate<ResumeBackgroundMusicTask>();
            var hideKeypad = instantiator.Instantiate<HideFreeSpinsKeypadTask>();
            var showKeypad = instantiator.Instantiate<ShowKeypadTask>();
            var showReward = instantiator.Instantiate<ShowFreespinsRewardTask>();
            var playTransitionOut = instantiator.Instantiate<PlayFreespinsOutroTask>();
            var clearWildsTask = instantiator.Instantiate<ClearExpandedWildsTask>();
            var hideAllWinMultiplierTask = instantiator.Instantiate<HideAllWinMultiplierTask>();
            var clearTotalWinTask = instantiator.Instantiate<ClearTotalWinTask>();
            var resetFreespinsTotalWinTask = instantiator.Instantiate<ResetFreespinsTotalWinTask>();
            var gameSessionCompleteTask = instantiator.Instantiate<DispatchGameSessionCompletedTask>();
            // A second ClearTotalWinTask instance, kept apart from clearTotalWinTask because the
            // two sit at different points of the chain under different conditions.
            var clearTotalWinTask2 = instantiator.Instantiate<ClearTotalWinTask>();
            var setTotalWinTask = factory.CreateExecuteSyncTask<SetTotalWins>();

            
            sequence.AddTask(expandAllwildsTask);
            sequence.AddTask(showBigWinTask, (ITask) expandAllwildsTask);
            // The free-spin ambience is restarted only after a big win.
            sequence.AddTask(bgm, (ITask) showBigWinTask, CreatePlayFreespinsBGMCondition());
            // Chained to the wild expansion rather than to the big-win display, so the big-win
            // voice starts alongside that display.
            sequence.AddTask(bigWin, (ITask) expandAllwildsTask, confirmBigWinCondition);
            sequence.AddTask(showWinningSymbols, (ITask) showBigWinTask);
            // Voice-over for ordinary wins; it is skipped on a big win, which has its own voice.
            sequence.AddTask(allWinVoice, showBigWinTask, CreateVoiceOverCondition());
            sequence.AddTask(allWin, (ITask) showWinningSymbols);
            sequence.AddTask(showWin, (ITask) allWin);
            // Without a big win, the total win is cleared once the count-up ends.
            sequence.AddTask(clearTotalWinTask2, (ITask) showWin, new Not(confirmBigWinCondition));
            sequence.AddTask(hideKeypad, (ITask) showWin);
            sequence.AddTask(resetFreespinsTotalWinTask, (ITask) hideKeypad);
            sequence.AddTask(hideAllWinMultiplierTask, (ITask) showWin);
            sequence.AddTask(clearTotalWinTask, (ITask) hideKeypad);
            // The keypad is hidden, then the total win is cleared, then the reward screen is shown
            // when its condition holds; the music pause, the outro and the wild clearing all hang
            // off that screen.
            sequence.AddTask(showReward, (ITask) clearTotalWinTask, CreateShouldShowFreeSpinsRewardCondition());
            sequence.AddTask(pauseBGM, (ITask) showReward);
            sequence.AddTask(playTransitionOut, (ITask) showReward);
            sequence.AddTask(clearWildsTask, (ITask) showReward);
            // After the outro the keypad and music return and total wins are set; game-session
            // completion is dispatched last, once the totals are set.
            sequence.AddTask(showKeypad, (ITask) playTransitionOut);
            sequence.AddTask(resumeBGM, (ITask) playTransitionOut);
            sequence.AddTask(setTotalWinTask, (ITask) playTransitionOut);
            sequence.AddTask(gameSessionCompleteTask, (ITask) setTotalWinTask);
            
            return sequence;
        }

        ICondition[] CreateConditionList()
        {
            return new ICondition[]
            {
                instantiator.Instantiate<IsNextRoundExitFreespinsCondition>()
            };
        }
        
        /// <summary>
        /// Passes only when the total win is at least the bet and there is no big win; for a bet of
        /// 10, a win of 10 passes and a win of 9 fails.
        /// </summary>
        ICondition CreateVoiceOverCondition()
        {
            return new And(
                instantiator.Instantiate<TotalWinEqualOrBiggerThanBetCondition>(),
                new Not(instantiator.Instantiate<HasBigWinCondition>()));
        }
        
        ICondition CreatePlayFreespinsBGMCondition()
        {
            return instantiator.Instantiate<HasBigWinCondition>(); 
        }
        
        ICondition CreateShouldShowFreeSpinsRewardCondition()
        {
            return instantiator.Instantiate<ShowFreeSpinsRewardTaskCondition>(); 
        }
        
        AudioClip GetFreespinsBGM()
        {
            return audioClipModel.GetAudioClip(TransitionAudio.FreespinsAmbiance);
        }

        /// <summary>
        /// Each call builds new task and condition instances, so no two decisions from this factory
        /// share task objects.
        /// </summary>
        public IDecision Create()
        {
            return new Decision(CreateTasks(), CreateConditionList());
        }
    }
}
