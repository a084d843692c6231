/*
 * Declares the game's network-facing service. Init takes two callbacks (game relation and config
 * received), and InitSpinService chooses a typed engine config that GetVBConfig can then return.
 * The round actions (play, extra ball, guaranteed daubs, wild ball, verify bingo) all deliver a
 * VBSpinResult through a callback instead of returning it. Session state can be both read and
 * replaced.
 */
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.meta.puzzlegame;
using Raltero.Balloon;
using System.Collections;
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
    public interface IVBNetworkService
    {
        void Init(System.Action gameRelationCallback, System.Action configReceivedCallback);

        /// <summary>
        /// T must derive from VbEngineConfig over engine U and client config V, and must have a
        /// public parameterless constructor, so an implementation can create it with new T().
        /// </summary>
        void InitSpinService<T, U, V>()
            where T : VbEngineConfig<U, V>, new()
            where U : IVbMiniGameEngine
            where V : IVBClientConfig;

        T GetVBConfig<T>() where T : class, IVbEngineConfig;

        /// <summary>
        /// T is limited to SessionState or a type derived from it, and arrives through the
        /// callback.
        /// </summary>
        void GetInitialState<T>(System.Action<T> callback) where T : SessionState;

        void PlayBingo(long betPerCard, int cardsSelected, string gameVersion, bool isWildBallSelected, bool isBonusPatternSelected,
                bool isExtraPatternSelected, bool applyFTUE, VBFreeRoundParams freeRoundData, System.Action<VBSpinResult> callback);

        IMesmoSessionState GetSessionState();

        void SetSessionState(IMesmoSessionState state);

        void CollectibleDaub(int collectibleID, int collectibleCount, string gameVersion, System.Action callback = null);

        void DebugCollectibleDaub(int collectibleId, int count, string gameVersion);

        void UseExtraBall(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback);

        void UseGuaranteedExtraDaub(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback);

        void UseGuaranteedSingleDaub(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback);

        void UseWildBall(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback);

        void VerifyBingo(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback);

        /// <summary>
        /// Returns an IEnumerator, so it runs as a coroutine, and onTimeOut is the action it is
        /// given for when timeOut passes.
        /// </summary>
        IEnumerator CallbackTimeoutTimer(float timeOut, System.Action onTimeOut);

        /// <summary>
        /// U must be a class that implements IMetaSpinResultVO; the root object type T has no
        /// constraint.
        /// </summary>
        void GetMiniGameData<T, U>(T miniGameRootObj, System.Action<U> callback) where U : class, IMetaSpinResultVO;

        void PostMiniGameData<T, U>(T miniGameRootObj, System.Action<U> callback) where U : class, IMetaSpinResultVO;

        void ClearGameState(System.Action<string> callback);

    }

}
