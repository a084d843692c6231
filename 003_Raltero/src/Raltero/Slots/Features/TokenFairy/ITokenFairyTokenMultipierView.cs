/*
 * Multiplier view that shows a multiplier value, hides, and plays entry, exit and slam sequences.
 * It declares EventHandler events for entry, exit and slam completion and for slam entry.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Features.TokenFairy {
  public interface ITokenFairyTokenMultipierView {
    event EventHandler ExitViewSequenceComplete;
    event EventHandler SlamViewSequenceComplete;
    event EventHandler EntryViewSequenceComplete;
    event EventHandler SlamViewSequenceOnEnter;

    void Hide();
    void ShowAwardMultipier(int multiplierValue);
    void ExecuteTokenFairyMultiplierEntrySequence();
    void ExecuteTokenFairyExitSequence();
    void ExecuteMultiplierSlamSequence();

  }  
}
