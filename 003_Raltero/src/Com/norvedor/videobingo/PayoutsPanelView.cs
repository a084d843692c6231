/*
 * Shows the results of a finished game for six payout bingo types, each with a count label and a
 * winnings label. UpdatePayoutResult takes a dictionary keyed by enum names, turns each key into
 * ENUM_PAYOUT_BINGO_TYPE and writes that entry's count and winnings into the matching pair of
 * labels. Cleanup destroys all twelve Text components before it hands off to the base view
 * cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class PayoutsPanelView : VBSceneView
    {
        /// <summary>
        /// Count labels, one per payout type; each pairs with the Winning label of the same type
        /// below, and both are filled from the same dictionary entry.
        /// </summary>
        public Text SingleBingoCount;
        public Text DoubleBingoCount;
        public Text TripleBingoCount;
        public Text MegaBingoCount;
        public Text BonusBingoCount;
        public Text PrizeBingoCount;

        public Text SingleBingoWinning;
        public Text DoubleBingoWinning;
        public Text TripleBingoWinning;
        public Text MegaBingoWinning;
        public Text BonusBingoWinning;
        public Text PrizeBingoWinning;

        public override bool InitView()
        {
            base.InitView();

            return true;
        }

        /// <summary>
        /// Only labels whose type appears as a key are rewritten; an empty dictionary leaves every
        /// label as it was, and a type missing from the dictionary keeps its last shown values.
        /// </summary>
        public void UpdatePayoutResult(Dictionary<string, BingoPayoutVO> bingoPayouts)
        {
            // Enum.Parse matches the key against the enum member names and throws
            // ArgumentException for a key that matches none, which ends the loop with earlier
            // labels already updated.
            foreach (KeyValuePair<string, BingoPayoutVO> entry in bingoPayouts)
                //set results tokens per bingo count
                switch ((ENUM_PAYOUT_BINGO_TYPE) Enum.Parse(typeof(ENUM_PAYOUT_BINGO_TYPE), entry.Key))
                {
                    // Example: an entry "Single" with bingoCount 3 and bingoWinning 1500 sets
                    // SingleBingoCount to "3" and SingleBingoWinning to "1500" via plain ToString,
                    // with no number formatting.
                    case ENUM_PAYOUT_BINGO_TYPE.Single:
                        SingleBingoCount.text = entry.Value.bingoCount.ToString();
                        SingleBingoWinning.text = entry.Value.bingoWinning.ToString();
                        break;
                    case ENUM_PAYOUT_BINGO_TYPE.Double:
                        DoubleBingoCount.text = entry.Value.bingoCount.ToString();
                        DoubleBingoWinning.text = entry.Value.bingoWinning.ToString();
                        break;
                    case ENUM_PAYOUT_BINGO_TYPE.Triple:
                        TripleBingoCount.text = entry.Value.bingoCount.ToString();
                        TripleBingoWinning.text = entry.Value.bingoWinning.ToString();
                        break;
                    case ENUM_PAYOUT_BINGO_TYPE.Mega:
                        MegaBingoCount.text = entry.Value.bingoCount.ToString();
                        MegaBingoWinning.text = entry.Value.bingoWinning.ToString();
                        break;
                    case ENUM_PAYOUT_BINGO_TYPE.Bonus:
                        BonusBingoCount.text = entry.Value.bingoCount.ToString();
                        BonusBingoWinning.text = entry.Value.bingoWinning.ToString();
                        break;
                    case ENUM_PAYOUT_BINGO_TYPE.Prize:
                        PrizeBingoCount.text = entry.Value.bingoCount.ToString();
                        PrizeBingoWinning.text = entry.Value.bingoWinning.ToString();
                        break;
                }
        }

        /// <summary>
        /// Destroy on a Text removes only that component, not its GameObject, and Unity runs the
        /// destruction after the current frame's update; the base cleanup runs after all twelve
        /// have been queued.
        /// </summary>
        public override void Cleanup()
        {
            //destroy count text
            UnityEngine.Object.Destroy(SingleBingoCount);
            UnityEngine.Object.Destroy(DoubleBingoCount);
            UnityEngine.Object.Destroy(TripleBingoCount);
            UnityEngine.Object.Destroy(MegaBingoCount);
            UnityEngine.Object.Destroy(BonusBingoCount);
            UnityEngine.Object.Destroy(PrizeBingoCount);

            //destroy winning text
            UnityEngine.Object.Destroy(SingleBingoWinning);
            UnityEngine.Object.Destroy(DoubleBingoWinning);
            UnityEngine.Object.Destroy(TripleBingoWinning);
            UnityEngine.Object.Destroy(MegaBingoWinning);
            UnityEngine.Object.Destroy(BonusBingoWinning);
            UnityEngine.Object.Destroy(PrizeBingoWinning);

            base.Cleanup();
        }
    }
}
