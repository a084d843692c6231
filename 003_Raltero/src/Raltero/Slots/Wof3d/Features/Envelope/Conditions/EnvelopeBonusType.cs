/*
 * Serializable envelope bonus kinds: any, credit, or wild bonuses.
 */
namespace Raltero.Slots.Wof3d.Features.Envelope.Conditions
{
    [System.Serializable]
    public enum EnvelopeBonusType { ANY, CREDIT, WILD_BONUSES }
}
