/*
 * Keeps a running streak: each nonzero update adds to the stored value, and a zero update resets
 * it to zero.
 */
namespace Raltero.CalneVel.Metrics
{
    internal class ConsecutiveGameEventProperty : BaseGameEventProperty
    {
        public ConsecutiveGameEventProperty(MetricValue metricValue)
            : base(GameEventType.Consecutive, metricValue) { }

        public override void UpdateProperty(MetricValue property)
        {
            // Starting from 0, updates of 1, 1, 0, 1 leave the value at 1.
            if (property == 0)
            {
                base.Value.Set(0);
            }
            else
            {
                base.Value.Add(property);
            }
        }

        public override IGameEventProperty Copy()
        {
            return new ConsecutiveGameEventProperty(this.Value);
        }
    }
}
