/*
 * DRAVELIA is 0 and PELVONIA is 1, the same numbers GameProvider uses, but in a separate type.
 */
namespace Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers
{
    public enum SPKGameProvider
    {
        DRAVELIA,
        PELVONIA
    }
}
