/*
 * Twenty parameterless delegate types for toaster actions. Each is tagged with an SPKTask
 * attribute whose text is the delegate's own name with a High5 prefix. Ways toaster entries cover
 * game ways, win ways, win line count, bonus round, select, retrigger and free games win. Game
 * toaster entries cover show, total win, game over, bonus round, clear and hide. The tags are
 * separate string literals, so renaming a delegate leaves its tag as it was, and a new entry needs
 * its own literal.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Keypad.Toasters {

    /// <summary>
    /// Only this entry ends in WithoutAccumulation; DisplayFreeGamesWinOnToaster below has the same
    /// name without that suffix.
    /// </summary>
    [SPKTask("High5DisplayFreeGamesWinOnToasterWithoutAccumulation")]
    public delegate void DisplayFreeGamesWinOnToasterWithoutAccumulation();
    [SPKTask("High5DisplayGameWaysOnToaster")]
    public delegate void DisplayGameWaysOnToaster();
    [SPKTask("High5DisplayWinWaysOnToaster")]
    public delegate void DisplayWinWaysOnToaster();
    [SPKTask("High5DisplayWinLineCountOnToaster")]
    public delegate void DisplayWinLineCountOnToaster();
    [SPKTask("High5DisplayFreeGamesWinOnWaysToaster")]
    public delegate void DisplayFreeGamesWinOnWaysToaster();
    [SPKTask("High5DisplayBonusRoundOnWaysToaster")]
    public delegate void DisplayBonusRoundOnWaysToaster();
    [SPKTask("High5DisplayBonusSelectOnToaster")]
    public delegate void DisplayBonusSelectOnToaster();
    [SPKTask("High5DisplayBonusRetriggerOnToaster")]
    public delegate void DisplayBonusRetriggerOnToaster();
    /// <summary>
    /// This name names no toaster, unlike DisplayBonusRoundEndedOnGameToaster just below it.
    /// </summary>
    [SPKTask("High5DisplayBonusRoundEnded")]
    public delegate void DisplayBonusRoundEnded();
    [SPKTask("High5DisplayBonusRoundEndedOnGameToaster")]
    public delegate void DisplayBonusRoundEndedOnGameToaster();
    [SPKTask("High5DisplayFreeGamesWinOnToaster")]
    public delegate void DisplayFreeGamesWinOnToaster();
    [SPKTask("High5ShowGameToaster")]
    public delegate void ShowGameToaster();
    [SPKTask("High5ShowGameTotalWinToaster")]
    public delegate void ShowGameTotalWinToaster();
    [SPKTask("High5ShowGameOverToaster")]
    public delegate void ShowGameOverToaster();
    [SPKTask("High5ShowBonusRoundToaster")]
    public delegate void ShowBonusRoundToaster();
    [SPKTask("High5ShowWaysToaster")]
    public delegate void ShowWaysToaster();
    [SPKTask("High5ClearGameToaster")]
    public delegate void ClearGameToaster();
    [SPKTask("High5ClearWaysToaster")]
    public delegate void ClearWaysToaster();
    [SPKTask("High5HideGameToaster")]
    public delegate void HideGameToaster();
    [SPKTask("High5HideWaysToaster")]
    public delegate void HideWaysToaster();
}
