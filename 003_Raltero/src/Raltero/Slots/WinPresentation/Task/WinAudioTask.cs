/*
 * Plays one win sound for the current result on an independent audio source, and completes the
 * task when that sound ends or when the task is aborted. Execute gathers candidates from the
 * winning symbols and from the multipliers after substitution. A candidate counts only if its name
 * is a key in the base or bonus audio dictionary. Candidates are ordered by their integer
 * priority, and only the highest one is played. Completion is detected by polling: OnTick runs on
 * each ticker tick until the source stops playing. OnComplete then stops the source, unsubscribes
 * from the ticker and calls Complete, and Abort uses the same path.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.Futilities;
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.GameFeatures.Multiplier;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using ModestTree;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Task
{
    public class WinAudioTask : AbstractTask, IAbortable
    {
        private IAudioSources audioSources;
        private IWinDataProvider winDataProvider;
        private WinAudioController winAudioController;
        private IMultiplierModel multiplierModel;
        private ITicker ticker;
        /// <summary>
        /// Taken once in Init, so each playback and each Stop call in this task acts on the same
        /// source.
        /// </summary>
        private IAudioSource dedicatedWinAudioSource;
        private ICondition isFreeSpinsCondition;
        private IReelsReplacementModel reelsReplacementModel;
        /// <summary>
        /// Set only after a clip has been started, so OnTick can finish the task only after real
        /// playback. OnComplete clears it so the task can run again.
        /// </summary>
        private bool havePlayed = false;

        [Inject]
        public void Init(IInstantiator instantiator, IAudioSources audioSources, IWinDataProvider winDataProvider,
            WinAudioController winAudioController, IMultiplierModel multiplierModel, ITicker ticker, IReelsReplacementModel reelsReplacementModel)
        {
            this.audioSources = audioSources;
            this.winDataProvider = winDataProvider;
            this.winAudioController = winAudioController;
            this.multiplierModel = multiplierModel;
            this.dedicatedWinAudioSource = audioSources.GetIndependentAudioSource();
            // Free-spin audio is chosen when the game is in free spins or when the next round
            // exits free spins; the Or condition is true if either of the two is met.
            this.isFreeSpinsCondition = new Or(new ICondition[] { instantiator.Instantiate<IsFreespinsCondition>(), instantiator.Instantiate<IsNextRoundExitFreespinsCondition>() });
            this.ticker = ticker;
            this.reelsReplacementModel = reelsReplacementModel;
        }

        public override void Execute()
        {
            var attentionGrabbingWinLines = new List<KeyValuePair<int, string>>();

            // True means base audio. It falls back to base when no free-spin condition exists.
            var isBase = isFreeSpinsCondition != null ? !isFreeSpinsCondition.isMet() : true;

            Dictionary<string, KeyValuePair<int, AudioClip>> audioDictionary =
                winAudioController.GetWinAudio(isBase);

            // A winning SymbolID that is not a key in the dictionary has no audio and is skipped.
            foreach (var win in winDataProvider.GetWinLines())
                if (audioDictionary.ContainsKey(win.SymbolID))
                    attentionGrabbingWinLines.Add(new KeyValuePair<int, string>(audioDictionary[win.SymbolID].Key, win.SymbolID));

            List<MultiplierVO> multipliers = multiplierModel.GetMultipliers();
            if (multipliers != null && !multipliers.IsEmpty())
            {
                // Puts the highest multiplier Value first before substitution is resolved.
                multipliers.Sort((x, y) => x.Value > y.Value ? -1 : 1);
                // Each multiplier is replaced by its substitution-resolved copies, whose names are
                // substitution names. A multiplier with no matching substitution entry drops out
                // of the list.
                multipliers = ResolveSubstitutionAndMultiplierList(multipliers);

                foreach (var multiplier in multipliers)
                    if (audioDictionary.ContainsKey(multiplier.Name))
                        attentionGrabbingWinLines.Add(new KeyValuePair<int, string>(audioDictionary[multiplier.Name].Key, multiplier.Name));
            }

            if (attentionGrabbingWinLines.Count > 0)
            {
                // Sorts by priority key, highest first. For example, keys 3 (symbol A) and 7
                // (multiplier B) give B first, so B's clip plays.
                attentionGrabbingWinLines.Sort((x, y) => (x.Key > y.Key) ? -1 : (x.Key == y.Key) ? 0 : 1);
                // The ticker is subscribed before playback so that polling covers the whole clip.
                ticker.SecondsTicked += OnTick;
                // Looks up the winning entry's name again to fetch its AudioClip; only this one
                // clip is played.
                dedicatedWinAudioSource.PlayOneShot(audioDictionary[attentionGrabbingWinLines[0].Value].Value);
                havePlayed = true;
            }
            else
            {
                // With nothing to play, the task completes at once and never subscribes to the
                // ticker.
                Complete();
            }
        }

        public void Abort()
        {
            // Abort shares the normal completion path: it stops the audio, unsubscribes OnTick and
            // completes.
            OnComplete();
        }

        private void OnTick(float time)
        {
            // Completion is found by polling isPlaying each tick, because no end-of-clip callback
            // is used.
            if (!dedicatedWinAudioSource.isPlaying)
            {
                if (havePlayed)
                {
                    OnComplete();
                }
            }
        }

        private void OnComplete()
        {
            havePlayed = false;
            dedicatedWinAudioSource.Stop();
            ticker.SecondsTicked -= OnTick;
            Complete();
        }

        /// <summary>
        /// For each multiplier, adds a copy for every substitution whose Name and Multiplier both
        /// match, renamed to that substitution's SubstitutionName. For example, multiplier ("X", 2)
        /// with a substitution ("X", 2, "Y") gives ("Y", 2). Zero matches drop the multiplier, and
        /// several matches give several entries, in input order.
        /// </summary>
        private List<MultiplierVO> ResolveSubstitutionAndMultiplierList(List<MultiplierVO> multiplierList)
        {
            List<MultiplierVO> multipliers = new List<MultiplierVO>();
            List<SubstitutionVO> substitutionList = reelsReplacementModel.GetSubstitutionList();

            foreach (var multiplier in multiplierList)
            {
                foreach (var substitution in substitutionList)
                {
                    if (multiplier.Name == substitution.Name && multiplier.Value == substitution.Multiplier)
                    {
                        multipliers.Add(new MultiplierVO(multiplier.Coordinates, substitution.SubstitutionName, multiplier.Value));
                    }
                }
            }

            return multipliers;
        }
    }
}
