/*
 * Declares sublobby contracts. A service loads a sublobby by id or the last one, updates state,
 * registers or disposes the room object and fetches machines. A model exposes the id, state,
 * StateChanged and a machine list, and an analytics service fires trigger, enter and reward
 * events.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Rewards;
using UnityEngine;

namespace Raltero.Modules.Sublobby
{
    public interface ISublobbyActivationModel
    {
        string SublobbyId { get; }
        SublobbyActivationState State { get; }
        bool IsInSublobby { get; }
        event Action<SublobbyActivationState> StateChanged;
        List<ISublobbyMachineDataModel> Machines { get; }
    }

    public enum SublobbyActivationState { NotRequested, Loading, Instantiated, Started }

    public interface ISublobbyActivationService
    {
        void LoadSublobby(string sublobbyId, string location = "");
        void LoadLastSublobby(string location = "");
        void UpdateSublobbyActivateState(SublobbyActivationState state);
        void RegisterSublobbyInstance(GameObject room);
        void DisposeSublobbyInstance();
        void FetchMachines(Action callback = null, Action errorCallback = null);
    }

    /// <summary>
    /// Because the type is IComparable, a list of these can be sorted with List.Sort() and no
    /// comparer, which orders items through the non-generic CompareTo(object).
    /// </summary>
    public interface ISublobbyMachineDataModel : IComparable
    {
        GameMachineRewardProduct Product { get; }
        bool Owned { get; set; }
        bool Unlocked { get; set; }
        int UnlockLevel { get; }
    }

    public interface ISublobbyAnalyticsService
    {
        void FireSublobbyTriggered(string sublobbyId, string from);
        void FireSublobbyEntered();
        void FireSublobbyReward(string gameId, long coinsGained, int medallionsGained);
    }
}
