/*
 * Shows the hot reel effect on each reel: fire animation, reel colour, sounds and wild symbol
 * swaps. The presenter calls AnimateReel for each hot reel, and each call starts a coroutine that
 * waits a growing delay before acting, if the reels are still spinning. StopAnimation ends one
 * reel's effect and cancels its pending coroutine. Update handles a quick stop by swapping the hot
 * wild symbols on all configured reels at once. The looping sound is stopped when the spin
 * scheduler reports Completed.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using System.Collections;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class HotReelAnimatorView : MonoBehaviour
    {
        private IAudioSources _audioSources;
        private IReelsModel _reelsModel;
      
        private IHotReelAnimatorPresenter _iHotReelAnimatorPresenter;
        private ISpinScheduler _spinScheduler;
        private AnimationDrivenAudioConfiguration _configuration;
        /// <summary>
        /// The most recently started coroutine; reelCoroutines keeps one per reel index so each can
        /// be cancelled on its own.
        /// </summary>
        private Coroutine animCoroutuine ;
        private Dictionary<int, Coroutine> reelCoroutines = new Dictionary<int, Coroutine>();

        private int numOfReels = 5;
        private List<int> hotReelIds = new List<int>();
        /// <summary>
        /// Reel indices whose delayed effect has started; the count picks the colour in
        /// AnimateColors.
        /// </summary>
        private List<int> hotReelsList = new List<int>();

        private HotReelConfig _hotReelConfig;
        private ISpinDataProvider _spinDataProvider;
        private IAudioSource hotReelAudioSrc;
        private IAudioClipModel _audioClipModel;

        /// <summary>
        /// Indexed by zero-based reel index, as are spriteRenderersList below.
        /// </summary>
        public List<Animator> AnimatorList;
        public string hotReelFireAnim = "FireAnim";
        public string hotReelBlazeAnim = "FireBlaze";
        public string hotReelIdleAnim = "Idle";
        public string startAnimation;
        public string endAnimation;
        public List<SpriteRenderer> spriteRenderersList;
        /// <summary>
        /// Indexed by the number of active hot reels minus one, not by reel.
        /// </summary>
        public List<Color> colorsList;
        private int startAnimId;
        private int endAnimId;
        public List<string> hotReelAudioList;
        /// <summary>
        /// Delay in seconds that grows with each AnimateReel call.
        /// </summary>
        private float count;

        [Inject]
        public void Init(
            IAudioSources audioSources,
            IHotReelAnimatorPresenter iHotReelAnimatorPresenter,
            IAudioClipModel audioClipModel,
            IReelsModel reelsModel,
            AnimationDrivenAudioConfiguration configuration,
            ISpinScheduler spinScheduler,
            HotReelConfig hotReelConfig,
            ISpinDataProvider spinDataProvider)
        {
            _iHotReelAnimatorPresenter = iHotReelAnimatorPresenter;
            _audioSources = audioSources;
            // Registers this view so the presenter can forward Start and Stop to it.
            _iHotReelAnimatorPresenter.View = this;
            _reelsModel = reelsModel;
            _configuration = configuration;
            _spinScheduler = spinScheduler;
            _hotReelConfig = hotReelConfig;
            _spinDataProvider = spinDataProvider;
            _audioClipModel = audioClipModel;
        }

        void Start()
        {
            // Trigger names are hashed once here, so later changes to the strings have no effect.
            startAnimId = Animator.StringToHash(startAnimation);
            endAnimId = Animator.StringToHash(endAnimation);

            // A separate source for the hot reel loop, so stopping it leaves other sound effects
            // playing.
            hotReelAudioSrc = _audioSources.GetIndependentAudioSource(null);
            _spinScheduler.Completed += StopAudio;
        }

        void Update()
        {
            // On quick stop the delayed coroutines may not have swapped symbols yet, so every
            // configured hot reel is processed here.
            if(_spinScheduler.IsQuickStopRequested())
            {
                hotReelIds = _hotReelConfig.getHotReelsIds();
                if (hotReelIds.Count > 0)
                {
                    foreach (int id in hotReelIds)
                    {
                        // Config ids are one-based reel numbers, so id 3 means reel index 2.
                        for (int j = 0; j < _reelsModel.GetNumberOfSymbolsOnReel(id-1); j++)
                        {
                            string symbolId = _reelsModel.GetSymbolOnReel(id-1, j).ToLower();
                            if(symbolId == _hotReelConfig.getHotWildSymbolId())
                            {
                                // Writes the lower-cased id back; ShowHotReelTask.cleanUp later
                                // writes upper case on every position.
                                _reelsModel.ReplaceSymbolInReel(id-1, j, symbolId);
                            }
                        }
                    }
                    // Clears the shared list, so later frames with quick stop still requested skip
                    // the loop. It also empties the same list object held by ShowHotReelTask.
                    _hotReelConfig.cleanUp();
                }
            }
        }

        private void AnimateColors()
        {
           // Every active reel gets the same colour; with three active reels, all three use
           // colorsList[2]. colorsList needs at least as many entries as there can be active
           // reels.
           for(int i = 0; i < hotReelsList.Count; i++)
            {
                spriteRenderersList[hotReelsList[i]].color = colorsList[hotReelsList.Count - 1];
            }
        }

        private void PlayAudioSFX()
        {
            // Plays every configured entry whose Id is "SFX_Fire", once each.
            for (int i = 0; i < _configuration.audios.Count; i++)
            {
                if (_configuration.audios[i].Id.Equals("SFX_Fire"))
                {
                    _audioSources.SoundEffects.PlayOneShot(_configuration.audios[i].AudioClip, _configuration.audios[i].Volume);
                }

            }
        }

        public void AnimateReel(int reelNo)
        {
            // Each reel's coroutine is kept, so StopAnimation stops the one for that reel.
            animCoroutuine = StartCoroutine(AnimationSequenceDelay(reelNo));
            reelCoroutines[reelNo] = animCoroutuine;
        }

        private IEnumerator AnimationSequenceDelay(Int32 reelNo)
        {
            // Delays build up across calls: the first reel waits 1.2 s, the second 2.4 s and the
            // third 3.6 s, each counted from its own call.
            count += 1.2f;
            yield return new WaitForSeconds(count);
            // If the spin ended during the wait, the reel gets no effect.
            if (_spinScheduler.IsSpinning())
            {
                hotReelsList.Add(reelNo);
                // The looping sound plays only when the game state is "BASEGAME"; the fire SFX
                // plays in every state.
                if (_spinDataProvider.GameState.Equals("BASEGAME"))
                {
                    PlayAudio();
                }
                PlayAudioSFX();
                // Reels without an animator are skipped, and so get no colour change or symbol
                // swap.
                if (reelNo < AnimatorList.Count)
                {
                    // The start trigger fires only from the idle state, so a reel already burning
                    // is not restarted.
                    if (AnimatorList[reelNo].GetCurrentAnimatorStateInfo(0).IsName(hotReelIdleAnim))
                    {
                        AnimatorList[reelNo].SetTrigger(startAnimId);
                        AnimateColors();
                        ReplaceSymbols(reelNo);
                    }
                }
            }
        }

        private void PlayAudio()
        {
            // An already playing loop is kept, so the clip is the one chosen at the first hot
            // reel.
            if (!hotReelAudioSrc.isPlaying)
            {
                hotReelIds = _hotReelConfig.getHotReelsIds();
                // The loop clip is chosen by the number of hot reels: one reel plays HotReel1 (0),
                // five play HotReel5 (4).
                hotReelAudioSrc.PlayLoop(_audioClipModel.GetAudioClip((HotReelAudio)(hotReelIds.Count - 1)), 0);
            }
        }

        private void StopAudio()
        {
            if (hotReelAudioSrc.isPlaying)
            {
                hotReelAudioSrc.Stop();
            }
        }

        private void ReplaceWildSymbol(int reelNo)
        {
          
            if (reelNo < AnimatorList.Count)
            {
                ReplaceSymbols(reelNo);
            }
            
        }

        /// <summary>
        /// reelIndex is zero-based here, unlike the ids in Update.
        /// </summary>
        private void ReplaceSymbols(int reelIndex)
        {
            for (int i = 0; i < _reelsModel.GetNumberOfSymbolsOnReel(reelIndex); i++)
            {
                string symbolId = _reelsModel.GetSymbolOnReel(reelIndex, i).ToLower();
                if (symbolId == _hotReelConfig.HotWildSymbolId)
                {
                    _reelsModel.ReplaceSymbolInReel(reelIndex, i, symbolId);
                }
            }
        }

        public void StopAnimation(int reelNo)
        {
            // The end trigger fires only while the reel is in the fire or blaze state; a reel
            // still in idle is left as it is. reelNo must be a valid AnimatorList index.
            if (AnimatorList[reelNo].GetCurrentAnimatorStateInfo(0).IsName(hotReelFireAnim) || AnimatorList[reelNo].GetCurrentAnimatorStateInfo(0).IsName(hotReelBlazeAnim))
            {
                AnimatorList[reelNo].SetTrigger(endAnimId);
            }
            hotReelsList.Remove(reelNo);
            // Resetting the delay means a reel started after this one waits 1.2 s again.
            count = 0;
            Coroutine reelCoroutine;
            if (reelCoroutines.TryGetValue(reelNo, out reelCoroutine))
            {
                if (reelCoroutine != null)
                {
                    // Cancelling the pending coroutine keeps a reel that has already stopped from
                    // starting its fire sequence after the delay.
                    StopCoroutine(reelCoroutine);
                }
                reelCoroutines.Remove(reelNo);
            }
        }
    }
}
