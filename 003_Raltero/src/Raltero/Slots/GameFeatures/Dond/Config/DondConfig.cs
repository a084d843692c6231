/*
 * Holds inspector-set data for the case-opening mini-game: the list of multiplier values, the
 * prefabs for cases and spotlights, and the sound clips. Lookup methods map a rating, a duration
 * or a multiplier onto one of these clips. Prefab copies are created through an injected Zenject
 * instantiator, which has to be assigned before any New* property is read.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Dond.Views;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Config
{
    [Serializable]
    public class DondConfig
    {
        /// <summary>
        /// Full pool of case multipliers. The controller copies this list at the start of each
        /// round and removes values from the copy as cases open.
        /// </summary>
        [SerializeField] private List<int> _multiplerValues;
        
        [SerializeField]
        private MiniGameCaseView _miniGameCasePrefab;

        [SerializeField]
        private MiniGameCaseView _miniGameFinalCasePrefab;
        
        [SerializeField]
        private BonusSpotlightView _spotlightPrefab;
        
        [Header("Good Case Sounds")]
        [SerializeField] private AudioClip openCaseGoodNormal;
        
        [SerializeField] private AudioClip openCaseGoodShort;
        
        [SerializeField] private AudioClip openCaseGoodLong;
        
        [Header("Bad Case Sounds")]
        [SerializeField] private AudioClip openCaseBadNormal;
        
        [SerializeField] private AudioClip openCaseBadShort;
        
        [SerializeField] private AudioClip openCaseBadLong;
        
        [Header("Banker Offer Flip Sounds")]
        [SerializeField] private AudioClip lessThanOrEqualTo100;
        
        [SerializeField] private AudioClip lessThanOrEqualTo200;
        
        [SerializeField] private AudioClip greaterThan200;
        
        [Header("Crowd Sounds")]
        [SerializeField] private AudioClip crowdGoodReaction;
    
        [SerializeField] private AudioClip crowdBadReaction;
        
        [Header("Misc Sounds")]
        [SerializeField] private AudioClip onCaseClick;
        
        [SerializeField] private AudioClip onMiniGameBarIntro;
        
        [Header("RollUp Sounds")]
        [SerializeField] private DOND_SFX onBalanceRollup;
        
        [SerializeField] private DOND_SFX onPlayLineWin;

        /// <summary>
        /// No default is set. Reading NewCase, NewFinalCase or NewSpotlight while this is
        /// unassigned throws a NullReferenceException.
        /// </summary>
        public IInstantiator Instantiator { private get; set; }

        public List<int> MultiplerValues => _multiplerValues;

        /// <summary>
        /// Each read of these properties instantiates a fresh prefab copy, so a caller should keep
        /// the result rather than read the property again.
        /// </summary>
        public MiniGameCaseView NewCase => Instantiator.InstantiatePrefabForComponent<MiniGameCaseView>(_miniGameCasePrefab);
        public MiniGameCaseView NewFinalCase => Instantiator.InstantiatePrefabForComponent<MiniGameCaseView>(_miniGameFinalCasePrefab);
        public BonusSpotlightView NewSpotlight => Instantiator.InstantiatePrefabForComponent<BonusSpotlightView>(_spotlightPrefab);

        public enum Duration
        {
            NORMAL,
            SHORT,
            LONG
        }
        
        public enum Rating
        {
            GOOD,
            BAD,
            VERY_BAD
        }

        /// <summary>
        /// VERY_BAD has no clips of its own and shares the BAD set. A duration outside the three
        /// enum values falls through and returns null.
        /// </summary>
        public AudioClip OpenCaseSound(Rating rating, Duration duration)
        {
            switch (rating)
            {
                case Rating.GOOD:
                    switch (duration)
                    {
                        case Duration.SHORT:
                            return openCaseGoodShort;
                        case Duration.NORMAL:
                            return openCaseGoodNormal;
                        case Duration.LONG:
                            return openCaseGoodLong;
                    }
                    break;
                case Rating.BAD:
                case Rating.VERY_BAD:
                    switch (duration)
                    {
                        case Duration.SHORT:
                            return openCaseBadShort;
                        case Duration.NORMAL:
                            return openCaseBadNormal;
                        case Duration.LONG:
                            return openCaseBadLong;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Thresholds are inclusive: 100 gives the first clip, 150 or 200 gives the second, and 201
        /// or more gives the third.
        /// </summary>
        public AudioClip BankerOfferFlip(int multiplier)
        {
            if (multiplier <= 100)
                return lessThanOrEqualTo100;
            return multiplier <= 200 ? lessThanOrEqualTo200 : greaterThan200;
        }

        /// <summary>
        /// Unlike OpenCaseSound, an undefined rating value throws here instead of returning null.
        /// </summary>
        public AudioClip CrowdReaction(Rating rating)
        {
            switch (rating)
            {
                case Rating.GOOD:
                    return crowdGoodReaction;
                case Rating.BAD:
                case Rating.VERY_BAD:
                    return crowdBadReaction;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rating), rating, null);
            }
        }

        public AudioClip CaseClickSound()
        {
            return onCaseClick;
        }

        public AudioClip MiniGameBarIntroSound()
        {
            return onMiniGameBarIntro;
        }

        /// <summary>
        /// Returns the stored instance itself, so any change a caller makes to it also changes the
        /// config.
        /// </summary>
        public DOND_SFX BalanceRollUpSFX()
        {
            return onBalanceRollup;
        }
        
        public DOND_SFX PlayLineWinSFX()
        {
            return onPlayLineWin;
        }
    }
}
