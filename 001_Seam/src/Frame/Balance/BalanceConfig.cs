/*
 * Serializable balance settings; BalanceModel reads DefaultId from it to pick its default balance.
 */
using System;
using Frame.Utils;

namespace Frame.Balance
{
    [Serializable]
    public class BalanceConfig : ServiceConfig
    {
    }
}
