/*
 * Keeps one ProgressionMap per progression id, each mapping a level number to the reward ids for
 * that level. CreateProgressionMap throws on an id that already exists, so a map is cleared before
 * it is recreated. GetMap returns null for unknown ids.
 */
using System;
using System.Collections.Generic;

namespace Frame.Progressions
{
    public class ProgressionMapsModel : IProgressionMapsModel
    {
        private Dictionary<string, ProgressionMap> _maps = new Dictionary<string, ProgressionMap>();
        
        public void CreateProgressionMap(string progressionID)
        {
            _maps.Add(progressionID, new ProgressionMap());
        }

        /// <summary>
        /// Does nothing for an unknown id, so it can be called before every create.
        /// </summary>
        public void ClearMap(string progressionID)
        {
            if (_maps.ContainsKey(progressionID))
            {
                _maps.Remove(progressionID);
            }
        }

        public ProgressionMap GetMap(string progressionID)
        {
           if (!_maps.ContainsKey(progressionID))
                return null;
            return _maps[progressionID];
        }

        public void Clear()
        {
            _maps.Clear();
        }
    }

    public class ProgressionMap
    {
        public readonly Dictionary<int, List<string>> RewardsPerLevel = new Dictionary<int, List<string>>();

        internal void AddLevel(int level, List<string> rewards)
        {
            RewardsPerLevel.Add(level, rewards);
        }

        /// <summary>
        /// Scans the levels and returns a level whose list contains the reward, or -1 when none
        /// does. For example, {1: [a], 2: [b]} gives 2 for b and -1 for c.
        /// </summary>
        public int GetLevel(string reward)
        {
            foreach (KeyValuePair<int, List<string>> currentLevels in RewardsPerLevel)
            {
                if (currentLevels.Value.Contains(reward))
                    return currentLevels.Key;
            }

            return -1;
        }
    }
}
