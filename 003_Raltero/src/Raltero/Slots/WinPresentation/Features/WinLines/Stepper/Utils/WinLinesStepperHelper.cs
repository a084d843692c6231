/*
 * Static helpers that turn win coordinates into per-reel bitmasks for the background highlight and
 * trim wild win lines down to their wild tiles. ConvertCoordsToBinaryWinLine groups coordinates by
 * reel and sums one power of two per distinct row. ConvertWinlinesToBinaryWinLines applies that
 * conversion to each win line in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrameLib;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils
{
    public class WinLinesStepperHelper
    {
        public static List<BinaryWinlineVO> ConvertWinlinesToBinaryWinLines(WinLineVO[] winLines, List<int> reelHeights,
            int numReels)
        {
            return winLines
                .Select(x => ConvertCoordsToBinaryWinLine(x.WinCoordinates, reelHeights, x.SymbolID, numReels)).ToList();
        }

        public static BinaryWinlineVO ConvertCoordsToBinaryWinLine(Vector2[] coords, List<int> reelHeights,
            string symbolId, int numReels)
        {
            // Grouping into hash sets drops repeated coordinates, so the sum below never adds the
            // same bit twice.
            var groupedCoords = GroupedCoords(coords);
            int[] bitFlags = new int[numReels];
            for (int i = 0; i < numReels; i++)
            {
                if (groupedCoords.ContainsKey(i))
                {
                    // The bit index is the row's distance from the reel's last row. On a reel of
                    // height 3, row 2 gives bit 0 (value 1) and row 0 gives bit 2 (value 4), so
                    // rows 0 and 2 together give a mask of 5.
                    bitFlags[i] = groupedCoords[i].Sum(winCoord =>
                        (int)Math.Pow(2, Math.Abs(winCoord.y - (reelHeights[(int) winCoord.x] - 1))));
                }
                else
                {
                    // Reels with no winning coordinate get an empty mask, so the list always has
                    // numReels entries.
                    bitFlags[i] = 0;
                }
            }

            return new BinaryWinlineVO(bitFlags.ToList(), symbolId);
        }

        public static WinLineVO[] RemoveCoordsThatAreNotWildIfWildWinline(WinLineVO[] winLines,
            List<string> wildSymbols, ISpinDataProvider spinDataProvider)
        {
            var reelGridSymbols = spinDataProvider.GetReelGridSymbols();
            // A new array is returned. Its entries for non-wild lines are the same objects as in
            // the input array.
            WinLineVO[] cleanedUpWinlines = new WinLineVO[winLines.Length];
            for (int i = 0; i < winLines.Length; ++i)
            {
                var winline = winLines[i];
                if (wildSymbols.Contains(winline.SymbolID))
                {
                    // For a win line paid on a wild symbol, only coordinates whose grid symbol is
                    // itself wild are kept. Grid symbols are indexed by reel (x), then by row (y).
                    Vector2[] winlineCoords = winline.WinCoordinates
                        .Where(x => wildSymbols.Contains(reelGridSymbols[(int) x.x][(int) x.y])).ToArray();
                    cleanedUpWinlines[i] = new WinLineVO(winline, winlineCoords);
                }
                else
                {
                    cleanedUpWinlines[i] = winline;
                }
            }

            return cleanedUpWinlines;
        }

        private static Dictionary<int, HashSet<Vector2>> GroupedCoords(Vector2[] coords)
        {
            var groupedCoords = new Dictionary<int, HashSet<Vector2>>();
            for (int i = 0; i < coords.Length; ++i)
            {
                var reel = (int) coords[i].x;
                if (!groupedCoords.ContainsKey(reel))
                {
                    groupedCoords.Add(reel, new HashSet<Vector2>());
                }

                groupedCoords[reel].Add(coords[i]);
            }

            return groupedCoords;
        }
    }
}
