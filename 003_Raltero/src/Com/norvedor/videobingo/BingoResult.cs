/*
 * Holds one card's bingo state: the patterns formed but not yet settled, the pattern ids already
 * completed, the cells still awaited for each pattern, and the winnings. addBingo queues newly
 * formed patterns in bingoPatternsFormed, and UpdateCompletedBingo moves them into
 * completedPatternIds, which is the list bingoCount reads. The grid helpers compare a pattern grid
 * with the card's daub grid cell by cell, where -1 and 0 in the pattern mark cells outside it.
 * IsMatching tests for a full match, and getAnticipationIndex finds the single missing cell when
 * exactly one remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.norvedor.videobingo
{
    public class BingoResult 
    {
        public int index { get; set; } // 0 = left bingo cage, 1 = middle bingo cage, 2 = right bingo cage

        public List<int> completedPatternIds { get; set; } // pattern indexes

        /// <summary>
        /// Counts only completed ids, so patterns still queued in bingoPatternsFormed are left out
        /// until UpdateCompletedBingo moves them.
        /// </summary>
        public int bingoCount { get { return completedPatternIds.Count; } }
        /// <summary>
        /// Incremented by addBingo for bonus-type patterns and never decremented in this class.
        /// </summary>
        public int bonusBingoCount { get; set; }

        public List<Pattern> bingoPatternsFormed { get; set; }

        /// <summary>
        /// Maps a pattern id to the flat cell indices still awaited for it; the add and remove
        /// methods below drop an id once its list empties, so a present key has at least one cell.
        /// </summary>
        public Dictionary<int, List<int>> activeAnticipation { get; set; }

        public ulong bingoWinnings { get; set; }

        public ulong prizeWinnings { get; set; }

        

        /// <summary>
        /// The bonus test is an exact, case-sensitive match on "bonus"; every pattern, bonus or
        /// not, is queued.
        /// </summary>
        public void addBingo( Pattern pattern )
        {
            if ( pattern.patternType == "bonus" )
            {
                bonusBingoCount++;
            }

            bingoPatternsFormed.Add( pattern );
        }

        void UpdateCompletedBingo( Pattern pattern )
        {
            bingoPatternsFormed.Remove( pattern );
            this.completedPatternIds.Add( pattern.patternId );
        }

        /// <summary>
        /// Copies every queued pattern id in queue order, then empties the queue; duplicates are
        /// not filtered, so a pattern added twice yields its id twice and bingoCount counts 2.
        /// </summary>
        public void UpdateCompletedBingo()
        {
            foreach ( var bingo in bingoPatternsFormed ) {
                this.completedPatternIds.Add( bingo.patternId );
            }

            bingoPatternsFormed.Clear();
        }

        /// <summary>
        /// Creates the list on first use and ignores a cell already recorded, so repeating the same
        /// pair leaves one entry.
        /// </summary>
        public void addAnticipationIndex( int patternId, int cellIndex ) {
            if ( !activeAnticipation.ContainsKey( patternId ) ) {
                activeAnticipation.Add( patternId, new List<int>() );
            }

            if ( !activeAnticipation[patternId].Contains( cellIndex ) ) {
                activeAnticipation[patternId].Add( cellIndex );
            }
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that edits it changes this state; returns
        /// null for an id with no pending cells.
        /// </summary>
        public List<int> getAnticipationIndicesForPatternId( int patternId ) {

            if ( activeAnticipation.ContainsKey( patternId ) ) {
                return activeAnticipation[patternId];
            }

            return null;
        }

        /// <summary>
        /// Removing an absent cell or id does nothing; removing the last cell also removes the id.
        /// </summary>
        public void removeAnticipationIndex( int patternId, int cellIndex ) {
            
            if ( activeAnticipation.ContainsKey( patternId ) )
            {
                if ( activeAnticipation[patternId].Contains( cellIndex ) ) {
                 activeAnticipation[patternId].Remove( cellIndex );
                }

                if ( activeAnticipation[patternId].Count == 0 )
                {
                    activeAnticipation.Remove( patternId );
                }
            }
        }

        /// <summary>
        /// Collections start empty so the add and remove methods work without null checks; both
        /// winnings and bonusBingoCount start at zero.
        /// </summary>
        public BingoResult( int index )
        {
            this.index = index;
            this.completedPatternIds = new List<int>();
            this.bingoPatternsFormed = new List<Pattern>();
            this.activeAnticipation = new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Example: pattern [[1,0],[1,1]] and daubs [[1,0],[1,0]] have pattern cells (0,0), (1,0)
        /// and (1,1), and only (1,1) differs, so the result is 1*2+1 = 3; a complete pattern, or
        /// one missing two or more cells, gives -1.
        /// </summary>
        public int getAnticipationIndex(List<List<int>> pattern, List<List<int>> daubData) {
            if ( HasBingoAnticipation( pattern, daubData ) ) {

                int numRows = pattern.Count;
                int numCols = pattern[0].Count;

                for ( int row = 0; row < numRows; row++ ) {
                    for ( int col = 0; col < numCols; col++ ) {
                        if ( pattern[row][col] != -1 && pattern[row][col] != 0 && pattern[row][col] != daubData[row][col] ) {
                            // The flat index uses numCols as the row stride, giving a row-major index.
                            return row * numCols + col;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// The pattern needs at least one row; if the first row is empty, no cells are counted and
        /// the result is false.
        /// </summary>
        private bool HasBingoAnticipation(List<List<int>> pattern, List<List<int>> daubData) {
            int numRows = pattern.Count;
            int numCols = pattern[0].Count;

            int totalNumPatternDaubs = 0;
            int numPatternDaubed = 0;

            //We go through the tile locations of the bingo pattern and count how many daubs the player has done
            for ( int row = 0; row < numRows; row++ ) {
                for ( int col = 0; col < numCols; col++ ) {
                    if ( pattern[row][col] != -1 && pattern[row][col] != 0 ) {
                        totalNumPatternDaubs++;
                        if ( pattern[row][col] == daubData[row][col] ) {
                            numPatternDaubed++;
                        }
                    }
                }
            }

            //If the player's daub count for the bingo pattern is not one less than the total daub count, then we return false, since we don't have bingo anticipation pattern
            if ( (totalNumPatternDaubs - numPatternDaubed) != 1 ) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when every pattern cell other than -1 or 0 equals the daub value at the same
        /// position, so a pattern with no such cells matches any card; the pattern needs at least
        /// one row, and the daub grid needs at least its size.
        /// </summary>
        public bool IsMatching( List<List<int>> pattern, List<List<int>> daubData ) {
            int numRows = pattern.Count;
            int numCols = pattern[0].Count;

            for ( int row = 0; row < numRows; row++ ) {
                for ( int col = 0; col < numCols; col++ ) {
                    if ( pattern[row][col] != daubData[row][col] && pattern[row][col] != -1 && pattern[row][col] != 0 ) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the result that is passed in, not this instance: returns true when patternId is
        /// not yet among that result's completed ids.
        /// </summary>
        public bool IsValidMatch(BingoResult result, int patternId ) {

            if ( !result.completedPatternIds.Contains( patternId ) ) {
                return true;
            }

            return false;
        }
    }
}
