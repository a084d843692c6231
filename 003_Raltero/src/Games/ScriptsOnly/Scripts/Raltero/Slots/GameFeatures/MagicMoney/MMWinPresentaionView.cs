/*
 * Unity view for the Magic Money win panel. It registers itself with MMWinPresnter on injection
 * and writes coin-formatted amounts and messages into the top bar and counters. It drives an
 * Animator through named triggers. ShowWin stores a completion callback that is fired once, either
 * by AnimateTopBar with isDone true or by OnTweenComplete, and then cleared. While subscribed to
 * the ticker, a count-up tween refreshes the shown amount every tick.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMWinPresentaionView: MonoBehaviour
    {
        [SerializeField] private CoinFormat _coinFormat = default;
        [SerializeField] private TextFieldWrapper _textComponent = null;
        [SerializeField] private TextMeshProUGUI collectionCounter;
        [SerializeField] private TextMeshProUGUI AccumaltedCounterWinAmount;
        
        public GameObject BackGroundPanel;
        public string TOP_BAR_MSG = string.Empty;
        

        /// <summary>
        /// These are Animator trigger names and must match parameters in the controller on this
        /// GameObject.
        /// </summary>
        string TriggerEnabled = "TriggerEnabled";
        string TriggerDisabled = "TriggerDisabled";
        string TriggerAnimate = "TriggerFX";
        string TriggerHighLight = "TriggerHighlight";
        string TriggerValueEnlarge = "TriggerValueAnim";
        
        private MMWinPresnter _MMWinPresnter;
        /// <summary>
        /// Advanced by the ticker's elapsed seconds while subscribed; its current value is what the
        /// top bar shows.
        /// </summary>
        private global::Raltero.Slots.Utils.BetweenExtensions.LongTween _countUpTween;
        private ITicker _ticker;
        /// <summary>
        /// Tracks whether CountUpTweenAndUpdateWinAmount is attached to the ticker, so the handler
        /// is never added or removed twice.
        /// </summary>
        private bool _subscribedToTicker;

        /// <summary>
        /// Held until one of the completion paths invokes and clears it, so it fires at most once
        /// per ShowWin.
        /// </summary>
        private Action _onCompleteCallback;
        
        private Animator animator;

        /// <summary>
        /// The Animator is fetched here, so trigger calls made before Start, or with no Animator on
        /// the object, are skipped by the null checks; PlayEnlargeAnimation has no such check.
        /// </summary>
        void Start()
        {
            animator = this.gameObject.GetComponent<Animator>();
        }
        
        [Inject]
        public void Init(MMWinPresnter mMWinPresnter,ITicker ticker)
        {
            _MMWinPresnter = mMWinPresnter;
            _MMWinPresnter.View = this;
            _ticker = ticker;
            BackGroundPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Prepends the given text to TOP_BAR_MSG; for example, "x2 " with "WIN" shows "x2 WIN".
        /// </summary>
        public void SetTopBarMsg(string preFIxextraMsg)
        {
            _textComponent.text = preFIxextraMsg + TOP_BAR_MSG;
        }

        public void UpdateCollectionCounter(int value)
        {
            collectionCounter.text = value +"";
        }
        
        
        public void ClearTopBar()
        {
            _textComponent.text = string.Empty;
        }

        public void SetTopBarCustomMsg(String massage)
        {
            _textComponent.text = massage;
        }

        public void AnimateTopBar()
        {
            if (animator != null)
            {
                animator.SetTrigger(TriggerAnimate);
            }
        }

        public void HighLightTopBar()
        {
            if (animator != null)
            {
                animator.SetTrigger(TriggerHighLight);
            }
        }
        
        /// <summary>
        /// Fires the FX trigger on every call; only a call with isDone true runs the stored
        /// callback, then clears it so later calls cannot repeat it.
        /// </summary>
        public void AnimateTopBar(long value,bool isDone)
        {
            if (animator != null)
            {
                animator.SetTrigger(TriggerAnimate);
            }

            if (isDone && _onCompleteCallback != null)
            {
                _onCompleteCallback();
                _onCompleteCallback = null;
            }
        }
        
        /// <summary>
        /// Only stores the callback, replacing any earlier one that was not fired.
        /// </summary>
        public void ShowWin(long winAmount,Action onCompleteCallback)
        {
            _onCompleteCallback = onCompleteCallback;
        }

        public void ActivatePanel()
        {
            ActivateThePanel(true);
        }
        
        /// <summary>
        /// True fires the enable and FX triggers together; false clears any pending disable
        /// trigger, then sets it again.
        /// </summary>
        public void ActivateThePanel(bool value)
        {
            if (animator != null && value)
            {
                animator.SetTrigger(TriggerEnabled);
                animator.SetTrigger(TriggerAnimate);
            }
            else if (animator != null && value==false)
            {
                animator.ResetTrigger(TriggerDisabled);
                animator.SetTrigger(TriggerDisabled);
            }
        }

        /// <summary>
        /// Runs the callback before stopping the tween and unsubscribing, so the callback sees the
        /// tween still attached; the tween must be non-null here.
        /// </summary>
        private void OnTweenComplete()
        {
            if (_onCompleteCallback != null)
            {
                _onCompleteCallback();
                _onCompleteCallback = null;
            }

            _countUpTween.Stop();
            SubscribeCountUpTweenToTicker(subscribe: false);
            BackGroundPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Needs Start to have found an Animator, because this call uses it without a null check.
        /// </summary>
        public void PlayEnlargeAnimation(long value)
        {
            AccumaltedCounterWinAmount.text = FormattingTools.FormatCoins(value, CoinFormat.PlainOver10K);
            animator.SetTrigger(TriggerValueEnlarge);
        }

        public void ShowWinAmount(long winAmount)
        {
           
            string text = FormattingTools.FormatCoins(winAmount, CoinFormat.PlainOver10K);    
            
            _textComponent.text = text;
        }

        /// <summary>
        /// Returns early when the requested state already holds, which keeps at most one handler on
        /// SecondsTicked.
        /// </summary>
        private void SubscribeCountUpTweenToTicker(bool subscribe)
        {
            if (subscribe == _subscribedToTicker)
            {
                return;
            }

            if (subscribe)
            {
                _ticker.SecondsTicked += CountUpTweenAndUpdateWinAmount;
            }
            else
            {
                _ticker.SecondsTicked -= CountUpTweenAndUpdateWinAmount;
            }

            _subscribedToTicker = subscribe;
        }

        /// <summary>
        /// Each tick advances the tween by the elapsed seconds and rewrites the top bar with its
        /// current value.
        /// </summary>
        private void CountUpTweenAndUpdateWinAmount(float timeDeltaInSeconds)
        {
            _countUpTween.Update(timeDeltaInSeconds);
            
            ShowWinAmount(_countUpTween.Value);
        }

        
    }
}
