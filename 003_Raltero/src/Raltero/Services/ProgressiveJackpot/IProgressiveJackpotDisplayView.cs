using System;
using Raltero.Services.ProgressiveJackpot;

namespace Raltero.Services.ProgressiveJackpot {
  /// <summary>
  /// A widget that shows one jackpot tier of one game.
  /// </summary>
  public interface IProgressiveJackpotDisplayView {
    /// <summary>
    /// Raised when the view wants fresh values. The owner answers by calling the setters.
    /// </summary>
    event Action RequestUpdate;

    /// <summary>
    /// The game this jackpot belongs to
    /// </summary>
    string GameID { get; }
    /// <summary>
    /// The tier this display jackpot is controlling
    /// </summary>
    string Tier { get; }

    /// <summary>
    /// Disables the display of the jackpot, and shows a non qualyfing message
    /// </summary>
    /// <param name="minimumBet"></param>
    /// <param name="baseJackpotValue"></param>
    void SetNotQualifyingData(string minimumBet, string baseJackpotValue);
    /// <summary>
    /// Shows a panel saying the bet is not qualifying for the jackpot
    /// </summary>
    void ShowNotQualifyingBetPanel(bool show);
    /// <summary>
    /// Hides the display
    /// </summary>
    void HideDisplay();
    /// <summary>
    /// returns true if the jackpot value itself is being shown;
    /// </summary>
    bool IsDisplayingJackpotValue { get; }
    /// <summary>
    /// Shows the text in the display. If <see cref="IsDisplayingJackpotValue"/> is enabled changes the text to display.
    /// </summary>
    /// <param name="text"></param>
    void SetJackpotText(string text);
    /// <summary>
    /// Shows an "Unavailable" Text
    /// </summary>
    void DisplayOnServiceDownText();
    /// <summary>
    /// Turns on or off an indicator showing that the connection has issues
    /// </summary>
    /// <param name="show"></param>
    void ShowConnectionWarning(bool show);
    /// <summary>
    /// Starts a jackpot announcemenet with confetti and other effects.
    /// </summary>
    void StartJackpotCelebration();
    /// <summary>
    /// Ends all celebration effects
    /// </summary>
    void EndJackpotCelebration();
    /// <summary>
    /// Sends the display back to the idle state
    /// </summary>
    void ReturnToIdle();
    /// <summary>
    /// Display the name of the local player as the winner, used when the player wins the jackpot.
    /// </summary>
    /// <param name="winnerName"></param>
    void DisplayLocalWinner(string winnerName);
    /// <summary>
    /// Displays the name of the winner (abbreviated for lack of space, using http://www.loc.gov/catdir/cpso/romanization/russian.pdf standard as the basis for romanization)
    /// </summary>
    /// <param name="winnerName"></param>
    void DisplayWinner(string winnerName);
  }
}
