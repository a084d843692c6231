/*
 * Answers each network-service request without a server. A coroutine waits two seconds, loads
 * StreamingAssets/MockResponse/<name>.txt, deserializes the text with Newtonsoft.Json into the
 * requested type and passes it to the caller's callback. The engine configuration loaded by
 * InitSpinService is kept in a field that GetVBConfig returns, so GetVBConfig needs the config
 * callback to have fired first. Collectible daubs and clearing the game state read no file and
 * instead wait a random 0.5 to 3 seconds. Session state is only stored and returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.meta;
using UnityEngine;
using Newtonsoft.Json;

namespace com.norvedor.videobingo
{
    public class VBMockNetworkService : IVBNetworkService
    {
        private IMesmoSessionState mesmoSessionState;
        private IVbEngineConfig vbSlotConfig;

        System.Action gameRelationCallback;
        System.Action configReceivedCallback;
        public event SpinFinished OnGameResultReceived;

        /// <summary>
        /// The relation callback runs at once. The config callback is kept and fires later, once
        /// InitSpinService has parsed VBConfig.txt.
        /// </summary>
        public void Init(System.Action gameRelationCallback, System.Action configReceivedCallback) {
            this.gameRelationCallback = gameRelationCallback;
            this.configReceivedCallback = configReceivedCallback;
            gameRelationCallback?.Invoke();
        }

        public void InitSpinService<T, U, V>()
            where T : VbEngineConfig<U, V>, new()
            where U : IVbMiniGameEngine
            where V : IVBClientConfig
        {
            // The parsed config replaces any earlier one, and then the configReceivedCallback set
            // by Init is called.
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("VBConfig", response =>
            {
                vbSlotConfig = JsonConvert.DeserializeObject<T>(response);
                configReceivedCallback?.Invoke();
            }));
        }

        public void GetInitialState<T>(Action<T> callback) where T : SessionState
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("GetInitialState", response =>
            {
                var state = JsonConvert.DeserializeObject<T>(response);
                callback?.Invoke(state);
            }));
        }

        /// <summary>
        /// Returns null until InitSpinService's callback has run, or when the stored config is not
        /// a T.
        /// </summary>
        public T GetVBConfig<T>() where T : class, IVbEngineConfig
        {
            return vbSlotConfig as T;
        }

        public void VerifyBingo(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("VerifyBingo", response =>
            {
                var verifyResult = JsonConvert.DeserializeObject<VBSpinResult>(response);
                callback?.Invoke(verifyResult);
            }));
        }

        /// <summary>
        /// The response depends only on PlayBingo.txt; none of the arguments change what comes
        /// back.
        /// </summary>
        public void PlayBingo(long betPerCard, int cardsSelected, string gameVersion, bool isWildBallSelected, bool isBonusPatternSelected,
            bool isExtraPatternSelected, bool applyFTUE, VBFreeRoundParams freeRoundData, Action<VBSpinResult> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("PlayBingo", response =>
            {
                var playbingoResult = JsonConvert.DeserializeObject<VBSpinResult>(response);
                callback?.Invoke(playbingoResult);
            }));
        }

        public void CollectibleDaub(int collectibleID, int collectibleCount, string gameVersion, Action callback)
        {
            // The float overload of Random.Range can return either end, so the wait lasts between
            // 0.5 and 3 seconds inclusive.
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), (CallbackTimeoutTimer(UnityEngine.Random.Range(0.5f, 3f), () =>
            {
                callback?.Invoke();
            })));
        }

        public void GetMiniGameData<T, U>(T miniGameRootObj, Action<U> callback) where U : class, IMetaSpinResultVO
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("GetMiniGameData", response =>
            {
                var sessionResult = JsonConvert.DeserializeObject<U>(response);
                callback?.Invoke(sessionResult);
            }));
        }

        public void PostMiniGameData<T, U>(T miniGameRootObj, Action<U> callback) where U : class, IMetaSpinResultVO
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("PostMiniGameData", response =>
            {
                var spinResult = JsonConvert.DeserializeObject<U>(response);
                callback?.Invoke(spinResult);
            }));
        }

        public IMesmoSessionState GetSessionState()
        {
            return this.mesmoSessionState;
        }

        /// <summary>
        /// The state is only stored here; no request in this class reads or changes it.
        /// </summary>
        public void SetSessionState(IMesmoSessionState state)
        {
            this.mesmoSessionState = state;
        }

        public void DebugCollectibleDaub(int collectibleId, int count, string gameVersion)
        {
        }

        public void UseExtraBall(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("ExtraBalls", response =>
            {
                var extraBallResult = JsonConvert.DeserializeObject<VBSpinResult>(response);
                callback?.Invoke(extraBallResult);
            }));
        }

        public void UseGuaranteedExtraDaub(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("ExtraDaub", response =>
            {
                var extraBallResult = JsonConvert.DeserializeObject<VBSpinResult>(response);
                callback?.Invoke(extraBallResult);
            }));
        }

        public void UseGuaranteedSingleDaub(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("SingleDaub", response =>
            {
                var singleDaubResult = JsonConvert.DeserializeObject<VBSpinResult>(response);
                callback?.Invoke(singleDaubResult);
            }));
        }

        public void UseWildBall(VBSpinParameters spinParameters, System.Action<VBSpinResult> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), ReadLocalMockResponse("WildBall", response =>
            {
                var wildBallResult = JsonConvert.DeserializeObject<VBSpinResult>(response);
                callback?.Invoke(wildBallResult);
            }));
        }

        /// <summary>
        /// Adds each frame's deltaTime and waits one frame until the total reaches timeOut. At a
        /// steady 60 frames per second, a 1.5 second timeout ends after about 90 frames. deltaTime
        /// follows the time scale, so with timeScale 0 the wait does not finish.
        /// </summary>
        public IEnumerator CallbackTimeoutTimer(float timeOut, System.Action onTimeOut)
        {
            float timer = 0.0f;
            while(timer < timeOut)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            onTimeOut?.Invoke();
        }

        IEnumerator ReadLocalMockResponse(string mockFileName, System.Action<string> callback)
        {
            yield return new WaitForSeconds(2);
            string mockResponse = "";
            var mockPath = new Uri(Application.streamingAssetsPath + "/MockResponse/" + mockFileName + ".txt").AbsoluteUri;
            var www = new WWW(mockPath);
            // Polls once per frame until the load ends, whether it succeeded or failed.
            while (!www.isDone)
            {
                yield return null;
            }
            mockResponse = www.text;
            // An empty file or a failed read only logs an error; the callback still runs with the
            // empty string.
            if (string.IsNullOrEmpty(mockResponse))
            {
                Debug.LogErrorFormat("Reading empty mockdata for {0}. Is this intentional?", mockFileName);
            }
            callback(mockResponse);
        }

        /// <summary>
        /// Completes with the fixed text "Mocked!" after the random delay.
        /// </summary>
        public void ClearGameState(Action<string> callback)
        {
            CoroutineManager.StartCoroutine(nameof(VBMockNetworkService), (CallbackTimeoutTimer(UnityEngine.Random.Range(0.5f, 3f), () =>
            {
                callback?.Invoke("Mocked!");
            })));
        }
    }
}
