/*
 * Unity asset that stores named tumbling animation sets, each holding one settings entry per reel,
 * and lets editor code add, duplicate and delete them. GetReelConfig finds the first set whose
 * name matches exactly and indexes its reels list, throwing when no set has that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Reels.Tumbling
{
    [CreateAssetMenu(fileName = "TumblingReelsConfig", menuName = "Slot Production Kit/Tumbling Reels Config", order = 1)]
    public class TumblingReelsConfig : ScriptableObject, ITumblingReelsConfig
    {
        [SerializeField] 
        public int NumberOfReels = 5;

        [SerializeField] 
        private List<TumblingReelsAnimConfig> _tumblingReelAnimConfigs = new List<TumblingReelsAnimConfig>();

        public void AddNewAnimation(string newConfigName)
        {
            // A name that is already in use is ignored without any error.
            if (!_tumblingReelAnimConfigs.Exists(x => x.name == newConfigName))
            {
                TumblingReelsAnimConfig newAnimConfig = new TumblingReelsAnimConfig();
                newAnimConfig.name = newConfigName;
                for (int i = 0; i < NumberOfReels; i++)
                {
                    newAnimConfig.reels.Add(new TumblingReelAnimConfig());
                }
                _tumblingReelAnimConfigs.Add(newAnimConfig);
            }
        }

        public List<TumblingReelsAnimConfig> GetAnimations()
        {
            return _tumblingReelAnimConfigs;
        }

        public void DeleteAnimation(TumblingReelsAnimConfig animToDelete)
        {
            _tumblingReelAnimConfigs.Remove(animToDelete);
        }

        public void Duplicate(TumblingReelsAnimConfig animation)
        {
            TumblingReelsAnimConfig newAnim = new TumblingReelsAnimConfig();
            // The copy's name has 1 appended, so REGULAR becomes REGULAR1. Duplicating REGULAR a
            // second time gives another REGULAR1, and lookup by name returns only the first one.
            newAnim.name = animation.name + "1";
            foreach (var reel in animation.reels)
            {
                TumblingReelAnimConfig newReel = new TumblingReelAnimConfig();
                newReel.fallSpeedMultiplier = reel.fallSpeedMultiplier;
                newReel.reelFallDelaySeconds = reel.reelFallDelaySeconds;
                newReel.StopBounciness = reel.StopBounciness;
                newReel.stopDurationSeconds = reel.stopDurationSeconds;
                newReel.symbolFallDelayMultiplier = reel.symbolFallDelayMultiplier;
                // Each curve is rebuilt from the source keyframes, so editing the copy's curves
                // leaves the source curves unchanged.
                newReel.fallCurve = new AnimationCurve(reel.fallCurve.keys);
                newReel.stopCurve = new AnimationCurve(reel.stopCurve.keys);
                newAnim.reels.Add(newReel);
            }
            _tumblingReelAnimConfigs.Add(newAnim);
        }

        public TumblingReelAnimConfig GetReelConfig(string animation, int reelConfigIndex)
        {
            var selectedAnimationConfig = _tumblingReelAnimConfigs.Find(x => x.name == animation);
            if (selectedAnimationConfig == null)
            {
                throw new Exception("Tumbling reels animation named: " + animation + " is not configured.");
            }
            // A reel index outside the set's reels list makes the list indexer throw.
            return selectedAnimationConfig.reels[reelConfigIndex];
        }
    }
    
    /// <summary>
    /// One named animation set with an ordered list of per-reel settings, where list position
    /// equals reel index.
    /// </summary>
    [Serializable]
    public class TumblingReelsAnimConfig
    {
        public string name;
        public List<TumblingReelAnimConfig> reels = new List<TumblingReelAnimConfig>();
    }
    
    /// <summary>
    /// Per-reel timing and curve settings. New entries default every scalar to 1 and both curves to
    /// empty curves.
    /// </summary>
    [Serializable]
    public class TumblingReelAnimConfig
    {
        /// <summary>
        /// Used by the spinning strategy as the wait before this reel's tiles start moving.
        /// </summary>
        public float reelFallDelaySeconds;
        public float symbolFallDelayMultiplier;
        public float fallSpeedMultiplier;
        public AnimationCurve stopCurve;
        public AnimationCurve fallCurve;
        public float stopDurationSeconds;
        public float StopBounciness;

        public TumblingReelAnimConfig()
        {
            reelFallDelaySeconds = 1f;
            symbolFallDelayMultiplier = 1f;
            fallSpeedMultiplier = 1f;
            StopBounciness = 1f;
            stopDurationSeconds = 1f;
            fallCurve = new AnimationCurve();
            stopCurve = new AnimationCurve();
        }
    }
}
