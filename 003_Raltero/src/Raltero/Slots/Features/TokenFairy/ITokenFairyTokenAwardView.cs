/*
 * View for the token award. It shows or hides the award token and reports whether it is enabled.
 * It plays entry, fake-out, exit and four win-size sequences: big, medium and two small. It sets
 * its animated and meter texts, and its EventHandler subscribers are added and removed through
 * methods instead of a C# event.
 */
using System;
using Raltero.Slots.Animation.AnimationEvents;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance.View;
using Raltero.Slots.Features.TokenFairy.Analytics;
using Raltero.Slots.Features.TokenFairy.Tasks;
using Raltero.Slots.GameFeatures;
using Raltero.Slots.Progress;
using Raltero.Services.Logger;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Signals;
using Raltero.Slots.Tasks;
using UnityEngine;
using Raltero.Slots.DependencyInjections;

namespace Raltero.Slots.Features.TokenFairy {
  public interface ITokenFairyTokenAwardView {
    void ShowAwardToken();
    void Hide();
    bool IsEnable();
    
    void ExecuteTokenFairyTokenAwardEntrySequence();
    void ExecuteTokenFairyTokenAwardFakeOutSequence();

    void ExecuteTokenFairyTokenAwardBigWinSequence();
    void ExecuteTokenFairyTokenAwardMediumWinSequence();
    void ExecuteTokenFairyTokenAwardSmallWinOneSequence();
    void ExecuteTokenFairyTokenAwardSmallWinTwoSequence();

    void ExecuteTokenFairyTokenAwardExitSequence();

    /// <summary>
    /// Two separate displayed numbers: the animated award value and the meter value.
    /// </summary>
    void SetTokenAwardAnimTextValue(long value);
    void SetTokenAwardMeterTextValue(long value);

    /// <summary>
    /// Handlers come in through methods rather than an event declaration, so removal needs the same
    /// delegate instance that was added.
    /// </summary>
    void AddEventHandler(EventHandler eventHandler);
    void RemoveEventHandler(EventHandler eventHandler);
  }
}
