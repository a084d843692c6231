/*
 * Holds one game session's spin results and total win, and reports whether any spin in it tumbled.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Services.SpinService.Data
{
    public class GameSessionVO
    {
        public string GameId { get; private set; }
        public long BaseBet { get; private set; }
        public int CoinValue { get; private set; }
        public long GameSessionWin { get; private set; }
        public List<SpinResultVO> SpinResults { get; private set; }
        public bool TumblingOccurs { get; private set; }

        /// <summary>
        /// Leaves TumblingOccurs false; only the list-based constructor derives it.
        /// </summary>
        public GameSessionVO(string gameId, long baseBet, int coinValue, long gameSessionWin,
            List<SpinResultVO> spinResultVos)
        {
            GameId = gameId;
            BaseBet = baseBet;
            CoinValue = coinValue;
            GameSessionWin = gameSessionWin;
            SpinResults = spinResultVos;
        }

        /// <summary>
        /// Leaves GameId, BaseBet and CoinValue at their defaults.
        /// </summary>
        public GameSessionVO(List<SpinResultVO> spinResultVos, long totalCreditsWon)
        {
            SpinResults = spinResultVos;
            GameSessionWin = totalCreditsWon;

            // True if at least one result tumbled, e.g. flags false, true, false give true; an
            // empty list gives false.
            TumblingOccurs = SpinResults.Exists(x => x.TumblingOccurs);
        }

        public bool ContainsTumblingSpins()
        {
            return TumblingOccurs;
        }
    }
}
