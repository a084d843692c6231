/*
 * Presenter for an ITokenFairyTokenAwardView passed in through RegisterView. Enabling, showing an
 * award from TokenData, the meter slam and the exit each report back through their own callback,
 * while ResetAnimator takes none.
 */
using System;
using Raltero.Slots.Animation.AnimationEvents;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance.View;
using Raltero.Slots.GameFeatures;
using Raltero.Slots.Progress;
using Raltero.Services.Logger;
using Raltero.Slots.Signals;
using Raltero.Slots.UI.Executors.ButtonManager;
using UnityEngine;
using Raltero.Slots.DependencyInjections;

namespace Raltero.Slots.Features.TokenFairy {
  public interface ITokenFairyTokenAwardPresenter {
    void RegisterView(ITokenFairyTokenAwardView a_view);
    void EnableTokenFairyTokenAwardView(Action onEnableCallBack);
    void ShowAward(TokenData data, Action onCompleteCallback);
    void ShowExit(Action onExitCallback);
    void ShowSlamMTFMeter(Action onSlamCompleteCallback);
    void ResetAnimator();
  }
}
