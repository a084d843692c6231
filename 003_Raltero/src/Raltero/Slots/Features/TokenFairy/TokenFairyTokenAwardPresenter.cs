/*
 * Drives the token award view's animations and routes the end of each animation to one stored
 * callback. Enable, ShowAward, ShowExit and ShowSlamMTFMeter each replace that callback before
 * starting their animation. OnAnimationComplete, registered on the view by
 * EnableTokenFairyTokenAwardView, invokes whichever callback was stored last, so only one step can
 * be pending at a time. RegisterView must run before any other call.
 */
using System;

namespace Raltero.Slots.Features.TokenFairy
{   
    public class TokenFairyTokenAwardPresenter : ITokenFairyTokenAwardPresenter,IDisposable
    {
        ITokenFairyTokenAwardView _view;
        TokenFairyTokenAwardIdleAnimEvent _idleAnimEvent;
        TokenFairyTokenAwardMeterDropAnimEvent _meterDropAnimEvent;
        Action _onAnimCompleteCallback;

        public void RegisterView(ITokenFairyTokenAwardView view)
        {
            _view = view;
        }

        public void ShowAward(TokenData data,Action onCompleteCallback)
        {
            _onAnimCompleteCallback = onCompleteCallback;
            // A fake-out plays its own sequence and skips both the amount text and the win type
            // switch.
            if (data.isFakeOut)
            {
                ExecuteTokenFairyTokenAwardFakeOutSequence();
                return;
            }
            _view.SetTokenAwardAnimTextValue(data.winAmout);
            _view.SetTokenAwardMeterTextValue(data.winAmout);
            // Both small-win tiers play the small-win-two sequence. Any other type, including
            // eNone from an unmatched amount, only logs an error and starts no animation.
            switch (data.winType)
            {
                case WinType.eSmallWin_1:
                ExecuteTokenFairyTokenAwardSmallWinTwoSequence();
                break;
                case WinType.eSmallWin_2:
                ExecuteTokenFairyTokenAwardSmallWinTwoSequence();
                break;
                case WinType.eMidWin:
                ExecuteTokenFairyTokenAwardMediumWinSequence();
                break;
                case WinType.eBigWin:
                ExecuteTokenFairyTokenAwardBigWinSequence();
                break;
                default:
                Common.Logger.RalteroLog.LogError("Error showing MTF award - WinType Unknown");
                break;
            }
        }

        void ExecuteTokenFairyTokenAwardEntrySequence()
        {
            _view.ExecuteTokenFairyTokenAwardEntrySequence();
        }

        void ExecuteTokenFairyTokenAwardFakeOutSequence()
        {
            _view.ExecuteTokenFairyTokenAwardFakeOutSequence();
        }
       
        void ExecuteTokenFairyTokenAwardBigWinSequence()
        {
            _view.ExecuteTokenFairyTokenAwardBigWinSequence();
        }

        void ExecuteTokenFairyTokenAwardMediumWinSequence()
        {
            _view.ExecuteTokenFairyTokenAwardMediumWinSequence();
        }

        void ExecuteTokenFairyTokenAwardSmallWinOneSequence()
        {
            _view.ExecuteTokenFairyTokenAwardSmallWinOneSequence();
        }
        
        void ExecuteTokenFairyTokenAwardSmallWinTwoSequence()
        {
            _view.ExecuteTokenFairyTokenAwardSmallWinTwoSequence();
        }

        void ExecuteTokenFairyTokenAwardExitSequence()
        {
            _view.ExecuteTokenFairyTokenAwardExitSequence();
        }

        public void EnableTokenFairyTokenAwardView(Action onEnableCallBack)
        {
            _onAnimCompleteCallback = onEnableCallBack;
            // The handler is added on every enable; ResetAnimator removes it at the end of a
            // round, which keeps one registration per round.
            _view.ShowAwardToken();
            _view.AddEventHandler(OnAnimationComplete);
            ExecuteTokenFairyTokenAwardEntrySequence();
        }
        void OnAnimationComplete(object sender, EventArgs args)
        {
            _onAnimCompleteCallback?.Invoke();
        }

        public void Dispose()
        {
            _view.RemoveEventHandler(OnAnimationComplete);
            _view = null;
        }

        public void ShowExit(Action onExitCallback)
        {
            _onAnimCompleteCallback = onExitCallback;
            ExecuteTokenFairyTokenAwardExitSequence();
        }

        /// <summary>
        /// Only stores the callback; nothing is played here, so the callback fires on the next
        /// animation-complete event the view raises.
        /// </summary>
        public void ShowSlamMTFMeter(Action onSlamCompleteCallback)
        {
            _onAnimCompleteCallback = onSlamCompleteCallback;
        }

        /// <summary>
        /// The controller calls this after the exit animation and before it reports the round
        /// complete.
        /// </summary>
        public void ResetAnimator()
        {
            _view.RemoveEventHandler(OnAnimationComplete);
        }
    }

}
