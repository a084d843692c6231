/*
 * Adds metric events to a game session service: start, finish, daubs, bingos, ball draws and three
 * boost purchases. Totals and counts are ulong, so a negative value cannot be passed.
 */
namespace com.norvedor.videobingo
{
    public interface IBingoMetricsService : IGameSessionService
    {
        void SendStartEvent();

        void SendFinishedEvent(ulong totalPayout);

        void SendDaubEvent();

        void SendBingoEvent(ulong newBingoCount, ulong newMegaBingoCount, ulong newBonusBingoCount);

        void UpdateBallMetrics(bool isBonusBall = false);

        void SendExtraBallsBoostPurchaseEvent();

        void SendSingleDaubBoostPurchaseEvent();

        void SendExtraDaubsBoostPurchaseEvent();

        bool IsOldVBUser();
    }
}
