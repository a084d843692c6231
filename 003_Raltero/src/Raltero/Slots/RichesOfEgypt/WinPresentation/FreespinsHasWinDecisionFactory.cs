/*
 * Builds the decision for a free-spin round with a win, checked by the HasWin and IsFreespins
 * conditions, and pairs it with a conditional task sequence chained the same way as the exit
 * decision. All wilds expand first, then the big-win display runs. On a big win, the big-win
 * voice, the free-spin ambience and the free-spin total win follow. Otherwise the count-up runs,
 * then the free-spin total win is shown and the total win is cleared. The winning-symbols and
 * five-of-a-kind displays run on both paths.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Audio.Tasks;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.RichesOfEgypt.Transitions;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Sequences.Decisions;
using Raltero.Slots.WinPresentation.Features.AllWinningSymbols;
using Raltero.Slots.WinPresentation.Features.BigWin;
using Raltero.Slots.WinPresentation.Features.Conditions;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinPresentation.System.Tasks;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.WinPresentation
{
    public class FreespinsHasWinDecisionFactory
    {
        IInstantiator instantiator;
        TaskFactory factory;

        RandomAudioClipProvider bigWinVoiceOver;
        RandomAudioClipProvider allWinVoiceOver;
        IAudioClipModel audioClipModel;

        [Inject]
        public void Init(IInstantiator instantiator, TaskFactory factory, [Inject(Id = "BigWin")] RandomAudioClipProvider bigWinVoice, 
            [Inject(Id = "AllWin")] RandomAudioClipProvider allWinVoice, IAudioClipModel audioModel)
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
            var showBigWinTask = instantiator.Instantiate<ShowBigWinTask>();
            var bigWin = instantiator.Instantiate<PlayAudioClipTask>(new AudioClipProvider(bigWinVoiceOver.GetRandomVoice));
            var expandAllwildsTask = instantiator.Instantiate<ExpandAllWildsTask>();
            var showWinningSymbols = factory.CreateExecuteAsyncTask<ShowAllWinningSymbols, AbortAllWinningSymbolsPresentation>();
            var bgm = instantiator.Instantiate<PlayBGMTask>(new AudioClipProvider(GetFreespinsBGM));
            var allWin = instantiator.Instantiate<ShowFiveOfAKindTask>();
            var showWin = factory.CreateExecuteAsyncTask<TriggerWinCountUp, CancelWinCountUp>();
            var allWinVoice = instantiator.Instantiate<PlayAudioClipTask>(new AudioClipProvider(allWinVoiceOver.GetRandomVoice));
            // Two ShowFreeSpinsTotalWinTask instances, one for each branch: the big-win branch
            // shows the total right after the big-win display, and the other branch shows it only
            // after the count-up.
            var showFreeSpinsWinningTask = instantiator.Instantiate<ShowFreeSpinsTotalWinTask>();
            var showWinTask = instantiator.Instantiate<ShowFreeSpinsTotalWinTask>();
            var clearTotalWinTask = instantiator.Instantiate<ClearTotalWinTask>();
            // Shared by the big-win branch and, negated, by each step of the count-up branch.
            var hasBigWinCondition = instantiator.Instantiate<HasBigWinCondition>();

            sequence.AddTask(expandAllwildsTask);
            sequence.AddTask(showBigWinTask, (ITask) expandAllwildsTask);
            // Chained to the wild expansion, so the big-win voice starts alongside the big-win
            // display.
            sequence.AddTask(bigWin, (ITask) expandAllwildsTask, CreatePlayBigWinVoiceCondition());
            sequence.AddTask(showWinningSymbols, (ITask) showBigWinTask);
            sequence.AddTask(bgm, (ITask) showBigWinTask, CreatePlayFreespinsBGMCondition());
            // Voice-over for ordinary wins, played only when the win reaches the bet and is not a
            // big win.
            sequence.AddTask(allWinVoice, (ITask)showBigWinTask, CreateVoiceOverCondition());
            sequence.AddTask(showWinTask, (ITask)showBigWinTask, hasBigWinCondition);
            sequence.AddTask(allWin, (ITask)showWinningSymbols);
            // The count-up, the free-spin total and the total-win clear all require no big win;
            // the big-win path shows the total directly instead.
            sequence.AddTask(showWin, (ITask)allWin, new Not(hasBigWinCondition));
            sequence.AddTask(showFreeSpinsWinningTask, (ITask)showWin, new Not(hasBigWinCondition));
            sequence.AddTask(clearTotalWinTask, (ITask)showFreeSpinsWinningTask, new Not(hasBigWinCondition));
            
            
            return sequence;
        }
        
        /// <summary>
        /// Builds its own condition instances, separate from hasBigWinCondition; a win equal to the
        /// bet counts, but a big win does not.
        /// </summary>
        public ICondition CreateVoiceOverCondition()
        {
            return new And(instantiator.Instantiate<TotalWinEqualOrBiggerThanBetCondition>(), 
                new Not(instantiator.Instantiate<HasBigWinCondition>()));
        }
        
        ICondition CreatePlayBigWinVoiceCondition()
        {
            return instantiator.Instantiate<HasBigWinCondition>(); 
        }
        
        ICondition CreatePlayFreespinsBGMCondition()
        {
            return instantiator.Instantiate<HasBigWinCondition>(); 
        }

        /// <summary>
        /// The decision's conditions: there is a win, and the round is in free spins.
        /// </summary>
        ICondition[] CreateConditions()
        {
            return new ICondition[]
            {
                instantiator.Instantiate<HasWinCondition>(),
                instantiator.Instantiate<IsFreespinsCondition>()
            };
        }
        
        AudioClip GetFreespinsBGM()
        {
            return audioClipModel.GetAudioClip(TransitionAudio.FreespinsAmbiance);
        }

        /// <summary>
        /// Each call yields a decision with new task and condition objects.
        /// </summary>
        public IDecision Create()
        {
            return new Decision(CreateTasks(), CreateConditions());
        }
    }
}
