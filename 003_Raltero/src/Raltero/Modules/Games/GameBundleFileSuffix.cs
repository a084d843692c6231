/*
 * Holds the suffix string used for game bundle file names.
 */
using Frame.Logger;




namespace Raltero.Modules.Games
{
    public static class GameBundleFileSuffix
    {
        public static readonly string Game = "_game";
    }
}
