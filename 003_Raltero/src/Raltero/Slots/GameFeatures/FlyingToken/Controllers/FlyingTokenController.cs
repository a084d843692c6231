/*
 * Animates tokens that fly from world positions to the balance box, the win box or a configured
 * fallback point, and then destroy themselves. Each flight is a coroutine on a hidden host
 * GameObject that is created on first use. SendTokenFrom starts one flight. SpawnTokensFrom sends
 * batches of flights over a duration and reports completion only after every flight it started has
 * finished. The shape of each flight comes from three config curves sampled at progress 0 to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Raltero.Slots.GameFeatures.FlyingTokens;
using Raltero.Slots.GameFeatures.FlyingTokens.Models;
using Raltero.Slots.Balance;
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.BaseGame.Win;

namespace Raltero.Slots.GameFeatures.FlyingToken.Controllers
{
    public class FlyingTokenController : IDisposable
    {
        public enum Destination
        {
            BalanceBox,
            WinBox
        }

        private readonly float _duration;
        private readonly float _offsetCurveMultiplier;

        private readonly Vector2 _defaultDestination;
        private readonly AnimationCurve _moveCurve;
        private readonly AnimationCurve _scaleCurve;
        private readonly AnimationCurve _offsetCurve;

        private readonly FlyingTokenView _tokenPrefab;

        private readonly IInstantiator _instantiator;

        private WinBox _winBox;
        private BalanceBoxView _balanceBox;

        /// <summary>
        /// Hosts the coroutines and parents the live tokens; it is reached only through the
        /// MonoBehaviour property.
        /// </summary>
        private MonoBehaviour _monoBehaviour;

        private MonoBehaviour MonoBehaviour
        {
            get
            {
                // Unity's bool test is false for both null and a destroyed component, so a host
                // destroyed elsewhere is recreated on its next use.
                if (!_monoBehaviour)
                {
                    _monoBehaviour = _instantiator.CreateEmptyGameObject(nameof(FlyingTokenController)).AddComponent<FlyingTokenMonoBehaviour>();
                }
                return _monoBehaviour;
            }

            set
            {
                // Assigning stops and destroys the current host before replacing it. Dispose
                // assigns null, and the getter would build a fresh host if the controller were
                // used again.
                if (_monoBehaviour && _monoBehaviour.gameObject)
                {
                    _monoBehaviour.StopAllCoroutines();
                    GameObject.Destroy(_monoBehaviour.gameObject);
                }
                _monoBehaviour = value;
            }
        }

        public FlyingTokenController(FlyingTokenConfig config, IInstantiator instantiator)
        {
            _duration = config.Duration;
            _moveCurve = config.MoveCurve;
            _scaleCurve = config.ScaleCurve;
            _offsetCurve = config.OffsetCurve;
            _tokenPrefab = config.TokenPrefab;
            _defaultDestination = config.DefaultDestination;
            _offsetCurveMultiplier = config.OffsetCurveMultiplier;
            _instantiator = instantiator;
        }


        public void Dispose()
        {
            MonoBehaviour = null;
            _balanceBox = null;
            _winBox = null;
        }

        /// <summary>
        /// Results are cached in fields, and the scene is searched again only while a cache is
        /// null, so a failed lookup is retried on every call. When no view is found, the config's
        /// default destination is returned.
        /// </summary>
        private Vector2 GetDestinationPosition(Destination destination)
        {
            switch(destination)
            {
                case Destination.BalanceBox:
                    if (_balanceBox == null)
                    {
                        _balanceBox = GameObject.FindObjectOfType<BalanceBoxView>();
                    }
                    if(_balanceBox != null)
                    {
                        return _balanceBox.transform.position;
                    }
                    break;
                case Destination.WinBox:
                    if(_winBox == null)
                    {
                        var keypadView = GameObject.FindObjectOfType<GlobalKeypadView>();
                        if(keypadView != null)
                        {
                           // The as cast yields null when the element is not a WinBox, which leads
                           // to the fallback.
                           _winBox = keypadView.GetElement(KeypadElementID.WIN_BOX) as WinBox;
                        }
                    }
                    if(_winBox != null)
                    {
                        return _winBox.transform.position;
                    }
                    break;
            }
            return _defaultDestination;
        }

        public void SendTokenFrom(Vector2 spawnPos, Destination destination, Action onComplete)
        {
            // The destination is read only here, so a token keeps flying to where the box was when
            // the token spawned.
            var destinationPos = GetDestinationPosition(destination);            
            MonoBehaviour.StartCoroutine(SpawnMoveAndDestroyToken(spawnPos, destinationPos, onComplete));
        }

        public void SpawnTokensFrom(List<Vector2> positions, float duration, uint numTokensToSpawn, Destination destination, Action onComplete)
        {
            MonoBehaviour.StartCoroutine(SpawnTokensFromRoutine(positions, duration, numTokensToSpawn, destination, onComplete));
        }

        /// <summary>
        /// Example: duration 2 with 4 tokens gives spawnRate 0.5. Because spawnTimer starts at 0.5,
        /// the first frame already sends a batch. After that a batch goes out for every 0.5 s of
        /// frame time until timer reaches the duration, and each batch sends one token per
        /// position.
        /// </summary>
        private IEnumerator SpawnTokensFromRoutine(List<Vector2> positions, float duration, uint numTokensToSpawn, Destination destination, Action onComplete)
        {
            // Zero is raised to 1 so that the division below never divides by zero.
            numTokensToSpawn = Math.Max(numTokensToSpawn, 1);
            float spawnRate = duration / numTokensToSpawn;
            float timer = 0;
            float spawnTimer = spawnRate;
            int tokenCount = 0;
            while (timer < duration)
            {
                timer = Mathf.Min(timer + Time.deltaTime, duration);
                spawnTimer += Time.deltaTime;
                // A loop rather than an if, so a long frame sends every batch it owes.
                while(spawnTimer >= spawnRate)
                {
                    spawnTimer -= spawnRate;
                    foreach(var pos in positions)
                    {
                        tokenCount++;
                        // The lambdas capture tokenCount, which goes up on each send and down as
                        // each flight ends; the WaitWhile below holds completion until it reaches
                        // zero.
                        SendTokenFrom(pos, destination, () => tokenCount--);
                    }
                }
                yield return null;
            }
            // With an empty positions list nothing is sent, so completion follows as soon as the
            // duration has passed.
            yield return new WaitWhile(() => tokenCount > 0);
            onComplete?.Invoke();
        }

        private IEnumerator SpawnMoveAndDestroyToken(Vector2 spawnPos, Vector2 destination, Action onComplete)
        {
            var token = _instantiator.InstantiatePrefabForComponent<FlyingTokenView>(_tokenPrefab);
            // When no token is created, onComplete still runs, so a waiting counter is still
            // decremented.
            if(token)
            {
                // Parenting under the host means that destroying the host in Dispose also removes
                // tokens still in flight.
                token.transform.SetParent(MonoBehaviour.transform);
                token.transform.position = spawnPos;

                yield return MoveTokenFromTo(token, spawnPos, destination);

                GameObject.Destroy(token.gameObject);
            }
            onComplete?.Invoke();
        }

        private IEnumerator MoveTokenFromTo(FlyingTokenView token, Vector2 from, Vector2 to)
        {
            float timer = 0;
            // Direction scaled by the multiplier, then turned 90° clockwise by swapping to (y,
            // -x). Example: from (0,0) to (4,0) with multiplier 1 gives (1,0) and then (0,-1), so
            // positive offset values push the token below the line. When from equals to, the
            // vector is zero and no offset applies.
            var perp = (to - from).normalized * _offsetCurveMultiplier;
            perp = new Vector2(perp.y, -perp.x);

            // LerpUnclamped lets move curve values outside 0..1 overshoot past either end of the
            // path.
            var moveOffset = Vector2.LerpUnclamped(from, to, _moveCurve.Evaluate(0));
            var perpOffset = _offsetCurve.Evaluate(0);

            token.transform.position = moveOffset + perp * perpOffset;
            token.transform.localScale = Vector3.one * _scaleCurve.Evaluate(0);

            // The pose at progress 0 is shown for one frame before time starts to advance.
            yield return null;
            
            while (timer < _duration)
            {
                // The clamp makes the last frame evaluate the curves at exactly 1. If _duration is
                // 0 or less, the loop never runs and the token is destroyed after the starting
                // frame.
                timer = Mathf.Min(timer + Time.deltaTime, _duration);
                var percent = timer / _duration;

                moveOffset = Vector2.LerpUnclamped(from, to, _moveCurve.Evaluate(percent));
                perpOffset = _offsetCurve.Evaluate(percent);

                token.transform.position = moveOffset + perp * perpOffset;
                token.transform.localScale = Vector3.one * _scaleCurve.Evaluate(percent);
                
                yield return null;
            }
        }
    }
}
