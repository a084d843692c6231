/*
 * Names where balance and paytable or help content appear, in game or in the global HUD; All is 0,
 * and None is -1, outside the 0 to 4 range.
 */
namespace IxnoLio.GlobalHud
{
    public enum CasinoEnv
    {
        #region "Legends"
        All = 0,
        BalanceInGame = 1,
        BalanceInGlobalHud = 2,
        PaytableOrHelpInGame = 3,
        PaytableOrHelpInGlobalHud = 4,
        #endregion

        #region "Extended Enums"
        None = -1,
        #endregion
    }
}
