/*
 * Holds the shared event-name constants, each an Accumulator-typed GameEventConstantName created
 * once in a static readonly field. Callers pass these instances to SendEvent as event names, and
 * GameEventPropertyWrapper's static helpers send GameAction. MetricMetadata does not register this
 * class, so looking up one of these name strings returns the caller's default type.
 */
namespace Raltero.CalneVel.Metrics.GameEventConstants
{
  public static class GameEventNames
  {
    public static readonly GameEventConstantName Deal = new GameEventConstantName("Deal", GameEventType.Accumulator);
    public static readonly GameEventConstantName Spin = new GameEventConstantName("Spin", GameEventType.Accumulator);
    public static readonly GameEventConstantName RoundOver = new GameEventConstantName("Round_Over", GameEventType.Accumulator);
    public static readonly GameEventConstantName BonusRound = new GameEventConstantName("Bonus_Round", GameEventType.Accumulator);

    public static readonly GameEventConstantName EnterGame = new GameEventConstantName("Enter_Game", GameEventType.Accumulator);
    public static readonly GameEventConstantName ExitedGame = new GameEventConstantName("Exited_Game", GameEventType.Accumulator);
    public static readonly GameEventConstantName GameStarted = new GameEventConstantName("Game_Started", GameEventType.Accumulator);
    public static readonly GameEventConstantName GameFinished = new GameEventConstantName("Game_Finished", GameEventType.Accumulator);

    /// <summary>
    /// Both static helpers in GameEventPropertyWrapper, SendProperty and SendProperties, pass this
    /// instance to SendEvent for every batch they send.
    /// </summary>
    public static readonly GameEventConstantName GameAction = new GameEventConstantName("Game_Action", GameEventType.Accumulator);
    public static readonly GameEventConstantName TokenBalanceChanged = new GameEventConstantName("Tokens_Balance_Changed", GameEventType.Accumulator);
  }
}
