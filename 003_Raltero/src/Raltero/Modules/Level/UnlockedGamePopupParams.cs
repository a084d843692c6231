/*
 * Carries the unlocked game's display name, ID and product SKU into UnlockedGamePopupView; the
 * presenter uses the ID for the icon and for loading.
 */
namespace Raltero.Modules.Level
{
    public class UnlockedGamePopupParams
    {
        public readonly string GameName;
        public readonly string GameID;
        public readonly string ProductSku;

        public UnlockedGamePopupParams(string gameName, string gameID, string productSku)
        {
            GameName = gameName;
            GameID = gameID;
            ProductSku = productSku;
        }
    }
}
