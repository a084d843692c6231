/*
 * Extends IUser with unlock and played flags keyed by machine SKU, FTUE completion keyed by
 * string, and a key-value session store read back through a type argument. Events cover machine
 * unlocks, first plays, FTUE updates, FTUE completion and FTUE restarts. UnlockedUnplayedMachines
 * returns a list of strings.
 */
using Frame.Authentication;
using System;
using System.Collections.Generic;

namespace Raltero.Modules.GrandUsers
{
    public interface IGrandUser : IUser
    {
        event Action<string> MachineUnlockedEvent;
        event Action<string> MachinePlayedFirstTimeEvent;
        event Action FTUEsRestartedEvent;

        string Nickname { get; }
        string WinnerRushTier { get; }

        void UnlockMachine(string machineSku);
        bool IsMachineUnlocked(string machineSku);

        void MarkMachinePlayed(string machineSku);
        bool HasPlayedMachine(string machineSku);

        List<string> UnlockedUnplayedMachines();


        // FTUE

        void CompleteFTUE(string ftueKey);
        bool IsFTUEComplete(string ftueKey);
        bool AreFTUEsCompleted(List<string> FTUEKeys);

        event Action<string> FTUEUpdatedEvent;
        event Action<string> FTUECompleted;

        void SetSessionValue(string key, object value);
        T GetSessionValue<T>(string key);
        void DeleteSessionValue(string key);
        void ClearSessionData();
        
        void RemoveAllFTUEs();
        void RestartFTUE(string key);
    }
}
