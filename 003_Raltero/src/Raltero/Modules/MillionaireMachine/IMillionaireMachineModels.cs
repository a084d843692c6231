/*
 * Declares a machine model of level, configs, art tier and last jackpot winner, and a feature
 * service (an IFeatureModel) for ball drops, reward claims, medallion grants and jackpot state.
 * SetWinningSlot(int) pairs with the SetWinningSlotRequested event, and TurnOffRewardTriggers with
 * TurnOffRewardTriggersRequested. AttemptDropBall answers through an int callback or an error
 * callback.
 */
using System;
using Frame.FeatureConfig;
using UnityEngine;

namespace Raltero.Modules.MillionaireMachine
{
    public interface IMillionaireMachineModel
    {
        MillionaireMachineConfig CurrentMachineConfig { get; }
        MillionaireMachineConfig PreviousMachineConfig { get; }
        string MMFTUENotificationKey { get; }
        int MachineLevel { get; }
        bool HasReachedMaxLevel { get; }
        float LevelProgress { get; }

        /// <summary>
        /// JustLeveledUp and the three last-jackpot properties are the model's only settable
        /// members.
        /// </summary>
        bool JustLeveledUp { get; set; }
        int PreviousArtTier { get; }

        string LastJackpotWinner { get; set; }
        long LastJackpotReward { get; set; }
        DateTime LastJackpotWinTime { get; set; }

        string MedallionPrefabName { get; }
    }

    public interface IMillionaireMachineService : IFeatureModel
    {
        event Action<long, float> ResultHit;
        event Action<int> SetWinningSlotRequested;
        event Action TurnOffRewardTriggersRequested;
        event Action LastJackpotWinnerUpdated;

        bool UserCanDrop { get; }
        long NumberOfTriesLeft { get; }

        string JackpotName { get; }
        long JackpotValue { get; }
        bool JackpotIsEnabled { get; }
        string MachineSku { get; }
        bool MachineIsInInventory { get; }
        bool MachineIsUnlocked { get; }

        void InitMillionaireMachine(Action SuccessCallback);
        void SetWinomaticPlayback(WinomaticPlayback playback);
        void SetWinningSlot(int slot);
        void TurnOffRewardTriggers();
        void EndJackpotCelebration();
        void AttemptDropBall(Action<int> callback, Action errorCallback);
        void ClaimReward(Vector2 ballViewportPosition);
        void ClaimLevelUpReward(Action onSuccess);
        void AddHostMedallions(long medallionsAmount, bool updateBalance, Action onCompleted);
        void PurchaseMedallion(Action callback);
    }
}
