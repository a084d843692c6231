/*
 * Presenter over an ITokenFairyTokenMultipierView given through RegisterView. It handles
 * TokenFairyAwardMultipierSignal and offers the same entry, exit and slam sequence calls as the
 * view. It declares four presenter events named in parallel with the view's four sequence events.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance.View;
using Raltero.Slots.GameFeatures;
using Raltero.Slots.Progress;
using Raltero.Services.Logger;
using Raltero.Slots.Signals;
using UnityEngine;
using Raltero.Slots.DependencyInjections;

namespace Raltero.Slots.Features.TokenFairy {
  public interface ITokenFairyTokenMultiplierPresenter {
    event EventHandler ExitPresenterSequenceComplete;
    event EventHandler SlamPresenterSequenceComplete;
    event EventHandler EntryPresenterSequenceComplete;
    event EventHandler SlamPresenterSequenceOnEnter;

    void RegisterView(ITokenFairyTokenMultipierView a_view);
    void TokenFairyMultiplierEventHandler(TokenFairyAwardMultipierSignal signal);
    void ExecuteTokenFairyMultiplierEntrySequence();
    void ExecuteTokenFairyExitSequence();
    void ExecuteMultiplierSlamSequence();
  }
}
