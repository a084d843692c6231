/*
 * Keeps one BingoResult per card, in card order, and a jackpot amount, and sums bingos and
 * winnings across all cards. Init appends to the current list, so running it twice without Reset
 * leaves both sets.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
    using System;

    public class BingoResultsModel:VBModel
    {
        private List<BingoResult> _results;

        private Int64 jackpotWinnings;
        
        public Int64 JackpotWinnings
        {
            get { return jackpotWinnings; }
            set { jackpotWinnings = value; }
        }

        public BingoResultsModel() {
            _results = new List<BingoResult>();
        }

        public override void Reset() {
            base.Reset();
            _results.Clear();
            JackpotWinnings = 0;
        }

        /// <summary>
        /// Each result's index equals its list position, so resultForCard(i) gets the result built
        /// with index i, provided the list started empty.
        /// </summary>
        public void Init(int numCards) {
            for ( int i = 0; i < numCards; i++ ) {
                BingoResult result = new BingoResult(i);
                _results.Add( result );
            }
        }

        public BingoResult resultForCard(int index) {
            return _results[index];
        }

        public int GetTotalBingosForCard(int index) {
            return _results[index].completedPatternIds.Count;
        }

        public int GetTotalBingos() {
            int total = 0;
            foreach ( BingoResult result in _results ) {
                total += result.completedPatternIds.Count;
            }
            return total;
        }

        /// <summary>
        /// Example: cards with 100 bingo plus 20 prize and 50 plus 0, and a jackpot of 30, total
        /// 200; the jackpot is cast to ulong before it is added.
        /// </summary>
        public ulong GetTotalWinnings() {
            ulong total = 0;
            foreach ( BingoResult u in _results )
            {
                total += u.bingoWinnings;
                total += u.prizeWinnings;
            }

            total += (ulong)JackpotWinnings;

            return total;
        }
    }
}
