/*
 * Pairs a metric name string with the GameEventType that decides how repeated values are combined,
 * defaulting to Accumulator.
 */
namespace Raltero.CalneVel.Metrics.GameEventConstants
{
  public class GameEventConstantName
  {
    public GameEventConstantName(string name, GameEventType gameEventType = GameEventType.Accumulator)
    {
      GameEventType = gameEventType;
      Name = name;
    }

    public string Name { get; private set; }

    public GameEventType GameEventType { get; private set; }
  }
}
