/*
 * Suffix appended to a sublobby id to name its prefab, e.g. "beach_sublobby".
 */
namespace Raltero.Modules.Sublobby
{
    public static class SublobbyBundleFileSuffix
    {
        public static readonly string SUBLOBBY = "_sublobby";
    }
}
