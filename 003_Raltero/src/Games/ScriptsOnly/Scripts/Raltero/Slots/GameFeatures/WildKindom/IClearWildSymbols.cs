/*
 * Single-method contract for clearing wild signs.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public interface IClearWildSymbols
    {
        void ClearWildSigns();
    }
}
