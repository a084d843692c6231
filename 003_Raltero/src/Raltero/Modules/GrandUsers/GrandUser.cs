/*
 * A user that keeps three string lists in its Profile dictionary (unlocked machines, played
 * machines and completed FTUEs), plus an in-memory session store. Each list is read lazily from
 * Profile into a cache field. Mutators add to the list, write it back under the matching
 * Attributes key and raise an event so listeners can send the change on. ClearSessionData drops
 * the caches, so the next read goes back to Profile.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;

namespace Raltero.Modules.GrandUsers
{
    public class GrandUser : User, IGrandUser
    {
        /// <summary>
        /// Profile keys; GrandUserService reads the same keys to build its profile updates.
        /// </summary>
        public static class Attributes
        {
            public static readonly string Nickname = "nickname";
            public static readonly string Progressions = "progressions";
            public static readonly string UnlockedMachines = "unlockedMachines";
            public static readonly string PlayedMachines = "playedMachines";
            public static readonly string CompletedFTUEs = "completedFTUEs";
            public static readonly string WinnerRushTier = "winnerRushTier";
        }

        private List<string> playedMachines;
        private List<string> unlockedMachines;
        private List<string> completedFTUEs;

        public event System.Action<string> MachineUnlockedEvent;
        public event System.Action<string> MachinePlayedFirstTimeEvent;
        public event System.Action<string> FTUEUpdatedEvent;
        public event System.Action<string> FTUECompleted;
        public event System.Action FTUEsRestartedEvent;

        /// <summary>
        /// Kept only in memory and never written to Profile.
        /// </summary>
        private Dictionary<string, object> sessionData = new Dictionary<string, object>();

        public GrandUser() : base()
        {
        }

        public string Nickname
        {
            get { return GetStringAttribute(Attributes.Nickname); }
        }

        public string WinnerRushTier
        {
            get { return GetStringAttribute(Attributes.WinnerRushTier); }
        }

        public void UnlockMachine(string machineSku)
        {
            var value = GetUnlockedMachineList();
            if (value == null)
            {
                value = new List<string>();
            }

            // A repeated sku returns before the event, so MachineUnlockedEvent fires at most once
            // per sku.
            if (value.Contains(machineSku))
            {
                return;
            }

            value.Add(machineSku);
            // The cache field and the Profile entry are set to the same list object.
            unlockedMachines = value;
            Profile[Attributes.UnlockedMachines] = value;
            MachineUnlockedEvent?.Invoke(machineSku);
        }

        public bool IsMachineUnlocked(string machineSku)
        {
            var unlockedList = GetUnlockedMachineList();
            return unlockedList != null && unlockedList.Contains(machineSku);
        }

        public void MarkMachinePlayed(string machineSku)
        {
            var value = GetPlayedMachineList();
            if (value == null)
            {
                value = new List<string>();
            }

            if (value.Contains(machineSku))
            {
                return;
            }

            value.Add(machineSku);
            playedMachines = value;
            Profile[Attributes.PlayedMachines] = value;
            MachinePlayedFirstTimeEvent?.Invoke(machineSku);
        }

        public bool HasPlayedMachine(string machineSku)
        {
            var playedList = GetPlayedMachineList();
            return playedList != null && playedList.Contains(machineSku);
        }

        private List<string> GetUnlockedMachineList()
        {
            if (unlockedMachines == null)
            {
                object movingMachines;
                Profile.TryGetValue(Attributes.UnlockedMachines, out movingMachines);
                // Stored values are List<string>, or List<object> turned into strings; any other
                // stored type leaves the cache null and it is read again next time.
                unlockedMachines = (movingMachines as List<string>) ?? (movingMachines as List<object>)?.ConvertAll(o => o.ToString());
            }

            // When nothing usable is stored, a new empty list is returned but not cached; it is
            // only kept if a mutator assigns it.
            return unlockedMachines ?? new List<string>();
        }

        private List<string> GetPlayedMachineList()
        {
            if (playedMachines == null)
            {
                object movingMachines;
                Profile.TryGetValue(Attributes.PlayedMachines, out movingMachines);
                playedMachines = (movingMachines as List<string>) ?? (movingMachines as List<object>)?.ConvertAll(o => o.ToString());
            }

            return playedMachines ?? new List<string>();
        }

        public List<string> UnlockedUnplayedMachines()
        {
            // Example: unlocked [a, b, c] and played [b] give [a, c]. Except also drops repeated
            // entries.
            return new List<string>(GetUnlockedMachineList().Except(GetPlayedMachineList()));
        }

        public void CompleteFTUE(string ftueKey)
        {
            List<string> completeFTUEKeys = GetCompletedFTUEList() ?? new List<string>();
            // A repeated key raises only FTUECompleted. FTUEUpdatedEvent, which triggers the
            // profile push in GrandUserService, fires only when the key is new.
            if (completeFTUEKeys.Contains(ftueKey))
            {
                FTUECompleted?.Invoke(ftueKey);
                return;
            }

            completeFTUEKeys.Add(ftueKey);
            completedFTUEs = completeFTUEKeys;
            Profile[Attributes.CompletedFTUEs] = completeFTUEKeys;
            FTUEUpdatedEvent?.Invoke(ftueKey);
            FTUECompleted?.Invoke(ftueKey);
        }

        public bool IsFTUEComplete(string ftueKey)
        {
            var completedList = GetCompletedFTUEList();
            return completedList != null && completedList.Contains(ftueKey);
        }

        public bool AreFTUEsCompleted(List<string> FTUEKeys)
        {
            if (FTUEKeys == null || FTUEKeys.Count == 0)
            {
                return false;
            }

            var garbage = GetCompletedFTUEList();
            if (garbage == null || garbage.Count == 0)
            {
                return false;
            }

            // Example: completed [a, b, c] with keys [a, c] gives an intersection of 2, which
            // equals 2, so true. Keys [a, d] give 1 against 2, so false. Intersect yields distinct
            // values, so keys [a, a] give 1 against 2 and return false.
            return garbage.Intersect(FTUEKeys).Count() == FTUEKeys.Count;
        }

        /// <summary>
        /// Unlike the machine getters, this returns null when nothing is stored, and its callers
        /// check for null.
        /// </summary>
        private List<string> GetCompletedFTUEList()
        {
            if (completedFTUEs == null)
            {
                object moreGarbage;
                Profile.TryGetValue(Attributes.CompletedFTUEs, out moreGarbage);
                completedFTUEs = (moreGarbage as List<string>) ?? (moreGarbage as List<object>)?.ConvertAll(o => o.ToString());
            }

            return completedFTUEs;
        }

        public void SetSessionValue(string key, object value)
        {
            sessionData[key] = value;
        }

        public void DeleteSessionValue(string key)
        {
            if (sessionData.ContainsKey(key))
            {
                sessionData.Remove(key);
            }
        }

        /// <summary>
        /// A missing key returns default(T); a stored value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public T GetSessionValue<T>(string key)
        {
            if (sessionData.ContainsKey(key))
            {
                return (T) sessionData[key];
            }

            return default(T);
        }

        /// <summary>
        /// Profile itself is left untouched; only the caches and session values are dropped.
        /// </summary>
        public void ClearSessionData()
        {
            sessionData.Clear();
            playedMachines = null;
            completedFTUEs = null;
            unlockedMachines = null;
        }

        public void RemoveAllFTUEs()
        {
            // This works only on the cache: if the list has not been read since the caches were
            // last cleared, nothing is removed and no event is raised.
            if (completedFTUEs == null) return;

            // Clearing empties the list object that the Profile entry also referred to, before the
            // key is removed.
            completedFTUEs.Clear();
            Profile.Remove(Attributes.CompletedFTUEs);
            completedFTUEs = null;

            FTUEsRestartedEvent?.Invoke();
        }

        /// <summary>
        /// Like RemoveAllFTUEs, this only sees the cached list. FTUEsRestartedEvent fires even when
        /// the key was not found.
        /// </summary>
        public void RestartFTUE(string key)
        {
            if (completedFTUEs != null && completedFTUEs.Contains(key))
            {
                completedFTUEs.Remove(key);
                Profile[Attributes.CompletedFTUEs] = completedFTUEs;
            }

            FTUEsRestartedEvent?.Invoke();
        }
    }
}
