/*
 * Holds the latest Progression per id and turns server updates into events. SetProgression always
 * stores the new value. Only updates that come from a contribution raise events:
 * ProgressionUpdated each time, then level-up (with rewards), max-level or level-down depending on
 * the new Action and the one it replaced. Full loads replace values silently.
 */
using System;
using System.Collections.Generic;
using Frame.Rewards;

namespace Frame.Progressions
{
    public class ProgressionsModel : IProgressionsModel
    {
        public event Action<string> ProgressionUpdated;
        public event Action<string, List<RewardModel>> ProgressionLevelUp;
        public event Action<string> ProgressionLevelDown;
        public event Action<string> MaxLevelReached;

        private Dictionary<string, Progression> ProgressDict = new Dictionary<string, Progression>();

        public bool ProgressionsLoaded { get; set; }

        public void SetProgression(string id, Progression progress, bool fromContribution, List<RewardModel> rewards)
        {
            // Computed before the overwrite below because it needs the old entry. A progression
            // that was already "done" or "completed" does not level up again while it stays
            // finished.
            bool wasFinished = ProgressDict.ContainsKey(id) && (ProgressDict[id].Action == "done" || ProgressDict[id].Action == "completed");

            ProgressDict[id] = progress;
            
            if (fromContribution)
            {
                ProgressionUpdated?.Invoke(id);

                // Level-up fires when the action is "up", or when the progression first becomes
                // finished. For example, old "up" and new "done" raises level-up, while old "done"
                // and new "completed" raises only ProgressionUpdated.
                if (progress.Action == "up" || (!wasFinished && (progress.Action == "done" || progress.Action == "completed")))
                {
                    ProgressionLevelUp?.Invoke(id, rewards);

                    // MaxLevelReached only follows a level-up and never fires on its own.
                    if (progress.IsLast)
                    {
                        MaxLevelReached?.Invoke(id);
                    }
                }
                else if (progress.Action == "down")
                {
                    ProgressionLevelDown?.Invoke(id);
                }
            }
        }
        
        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public Progression GetProgression(string id)
        {
            Progression output = null;
            ProgressDict.TryGetValue(id, out output);
            
            return output;
        }

        public void Clear()
        {
            ProgressDict.Clear();
        }
    }
    
    /// <summary>
    /// Snapshot of one progression built from server values; only Name can be set after
    /// construction. Action holds values such as "up", "down", "done" or "completed", which drive
    /// ProgressionsModel's events.
    /// </summary>
    public class Progression
    {
        public int Level { get; private set; }
        public long Total { get; private set; }
        public string Name { get; set; }
        public long Max { get; private set; }
        public long Current { get; private set; }
        public string Percentage { get; private set; }
        public string Action { get; private set; }
        public bool IsFirst { get; private set; }
        public bool IsLast { get; private set; }

        public Progression(int level, long total, string name, long max, long current, string percentage, string action, bool isFirst, bool isLast)
        {
            Level = level;
            Total = total;
            Name = name;
            Max = max;
            Current = current;
            Percentage = percentage;
            Action = action;
            IsFirst = isFirst;
            IsLast = isLast;
        }
    }
}
