/*
 * Reveals mystery tiles and shows big mirror wins, each with a completion action. It also sets the
 * game mode and toggles the tile-created subscription.
 */
using System;
using Raltero.Slots.GameStates;

namespace Raltero.Slots.GameFeatures.Mystery.Decorator {
  public interface IMysteryTileDecorator {
    void Reveal(Action onCompleteAction);
    void SetGameMode(GameModeEnum gameMode);
    void ShowBigMirrorWins(Action onCompleteAction);
    void SubscribeToOnTileCreatedEvent(bool subcribe);
  }
}
