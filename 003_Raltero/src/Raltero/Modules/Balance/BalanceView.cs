/*
 * Shows one balance, chosen by BalanceId, in every text of balanceText with thousands separators.
 * While enabled it listens to the model's update stream for that id. A rise is animated by a
 * TokensTween that Update advances, optionally after a VFX listener plays; any other change is
 * written at once. The flags _alreadySet and _balanceWasPositive decide which path a change takes.
 * UserUpgraded clears _alreadySet, so the next change after an upgrade is written directly.
 */
using System;
using System.Collections;
using System.Globalization;
using Between.Unity;
using Frame.Authentication;
using Frame.Balance;
using Frame.Utils;
using Raltero.Modules.FX;
using TMPro;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Balance
{
    public class BalanceView : MonoBehaviour
    {
        public string BalanceId = "token";
        public TMP_Text[] balanceText;
        [SerializeField] private AbstractVFXServiceListener fxListener;
        [SerializeField] private bool showInitialCountUpFx;
        
        private TokensTween _countUpTween;
        private bool _alreadySet;
        private IBalanceModel _model;
        private IDisposable _subscription;
        private Coroutine _countUpCoroutine;
        public float CountUpSeconds = .5f;
        public float DynamicCountDurationMultiplier = .5f;
        private IUserService _userService;

        private bool _balanceWasPositive;

        [Inject]
        public void Init(IBalanceModel model, IUserService userService)
        {
            _model = model;
            // Starts true only when showInitialCountUpFx is set. Otherwise rises are written
            // directly until a positive balance has been seen.
            _balanceWasPositive = showInitialCountUpFx;
            _userService = userService;
            _userService.UpgradeStarted += UserUpgraded;
            // Writes 0 and sets _alreadySet, so after Init a rise can already count up.
            SetBalanceText(0);
        }

        private void UserUpgraded()
        {
            _alreadySet = false;
        }

        private void OnEnable()
        {
            _subscription = _model.BalanceUpdatedStream
                .Where(bu => bu.BalanceId == BalanceId)
                .Subscribe(bu => { UpdateBalance(bu.OldValue, bu.Value); });
            // Pushes the current balance as a change from 0. A zero balance equals 0, so the text
            // is left unchanged.
            UpdateBalance(0, _model.GetBalance(BalanceId));
        }

        private void OnDisable()
        {
            _subscription?.Dispose();
            DisposeCountUp();
        }

        public void UpdateBalance(long originalTokens, long newTokens)
        {
            // Example: with both flags set, an update from 100 to 250 counts up from 100 to 250.
            // If 250 to 400 arrives while the display is at 180, the new count-up starts from 180,
            // not 250.
            if (_alreadySet && originalTokens < newTokens && _balanceWasPositive)
            {
                if (_countUpTween == null)
                {
                    // Stops a setup still waiting on the FX, so only one setup coroutine creates
                    // the tween.
                    if (_countUpCoroutine != null)
                    {
                        StopCoroutine(_countUpCoroutine);
                    }
                    _countUpCoroutine = StartCoroutine(SetupCountUp(originalTokens, newTokens));
                }
                else
                {
                    var currentDisplayedValue = _countUpTween.Value;
                    DisposeCountUp();
                    _countUpCoroutine = StartCoroutine(SetupCountUp(currentDisplayedValue, newTokens));
                }
            }
            else if (originalTokens != newTokens)
            {
                if (_countUpCoroutine != null)
                {
                    StopCoroutine(_countUpCoroutine);
                }

                DisposeCountUp();
                SetBalanceText(newTokens);
            }
            // Once any positive new value has been seen, this stays true for the component's life.
            _balanceWasPositive |= newTokens > 0;
        }

        private IEnumerator SetupCountUp(long originalTokens, long newTokens)
        {
            // Duration is at least CountUpSeconds and grows with the log of the gain. With both
            // defaults at 0.5, a gain of 1,000 gives 3 × 0.5 = 1.5 s and a gain of 50 gives about
            // 0.85 s. Any gain of 10 or less gives 0.5 s.
            var duration = Mathf.Max(CountUpSeconds,Mathf.Log10(newTokens - originalTokens) * DynamicCountDurationMultiplier);
            // When the listener will play, the tween is created only after the effect starts
            // playing and then fxListener.ParticleLife more seconds pass.
            if (fxListener != null && fxListener.WillPlay)
            {
                fxListener.Play(duration);
                yield return new WaitUntil(() => fxListener.IsPlaying);
                yield return new WaitForSeconds(fxListener.ParticleLife);
            }
            
            _countUpTween = new TokensTween(originalTokens, newTokens, duration);
            _countUpTween.Completed += OnCountUpCompleted;
            _countUpTween.ValueUpdated += SetBalanceText;
            // Shows the start value at once, before the first Update moves the tween.
            SetBalanceText(originalTokens);
            yield return null;
        }

        private void OnCountUpCompleted(float leftOver)
        {
            DisposeCountUp();
        }

        private void DisposeCountUp()
        {
            // Returning early when nothing is running lets OnDisable and every branch of
            // UpdateBalance call this freely.
            if (_countUpTween == null)
            {
                return;
            }
            _countUpTween.Completed -= OnCountUpCompleted;
            _countUpTween.ValueUpdated -= SetBalanceText;
            // Clearing the field stops Update from advancing it, and lets UpdateBalance tell that
            // no count-up is running.
            _countUpTween = null;
        }

        private void Update()
        {
            _countUpTween?.Update(Time.deltaTime);
        }

        private void SetBalanceText(long value)
        {
            _alreadySet = true;
            // N0 with the invariant culture turns 1234567 into "1,234,567" whatever the device
            // locale.
            var s = value.ToString("N0",CultureInfo.InvariantCulture);
            foreach (var balance in balanceText)
            {
                balance.text = s;
            }
        }
    }
}
