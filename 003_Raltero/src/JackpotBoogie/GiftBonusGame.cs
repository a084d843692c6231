/*
 * Generates the outcome of the gift-box bonus. Play creates GiftGameResults from the current spin
 * and bet, and reads the cheat and speed-run settings when the parameters are cheat parameters.
 * GetPayout draws boxes from _giftBoxSet until a FOUL ends the run or the draw limit is reached,
 * resolving each box through GetMicroGameResults into a running total and a star count kept in
 * results. Cheat values can override the drawn types, and a stacked star bonus is added at the
 * end. Play must run before GetPayout because both use the shared results and bet.
 */
using System.Collections;
using System.Collections.Generic;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace JackpotBoogie
{
    public class GiftBonusGame : IBonusGame
    {
        public class Factory : PlaceholderFactory<GiftBonusGame>
        {
        }

        /// <summary>
        /// Set by Play. The other methods cast it to GiftGameResults.
        /// </summary>
        public IBonusGameResults results;

        /// <summary>
        /// Bet multipliers for the star bonus. GetPayout uses the same numbers as literals.
        /// </summary>
        public const int JACKPOT_MULTIPLIER = 500;

        public const int MEGA_MULTIPLIER = 100;

        public const int SUPER_MULTIPLIER = 50;

        public const int PARTY_MULTIPLIER = 5;

        /// <summary>
        /// Draw limit for a normal run. GetPayout writes 35 directly.
        /// </summary>
        private const int NUM_BOXES = 35;

        /// <summary>
        /// Matches the four missed values generated for each fake foul box.
        /// </summary>
        private const int NUM_FOULS = 4;

        /// <summary>
        /// GetPayout replaces this with a fresh set when the first draw has to be redrawn.
        /// </summary>
        public GiftGameSet _giftBoxSet = new GiftGameSet();

        public TokenPrizeSet _tokenPrizeSet = new TokenPrizeSet();

        /// <summary>
        /// Play assigns this only for BonusGameCheatParams. Otherwise it keeps the value from a
        /// previous Play on this instance.
        /// </summary>
        private BonusGameCheatParams.CheatValues _currCheat;

        private bool _isSpeedRun;

        /// <summary>
        /// Set whenever a FAKE_FOUL box is resolved. GetPayout clears it first and checks it
        /// afterwards for the EnsurePartySaver cheat.
        /// </summary>
        private bool hasPartySaver;

        private long betAmount;

        private ISpinDataProvider _spinDataProvider;

        public GiftBonusGame(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }

        public IEnumerator Play(BonusGameArgs args)
        {
            // The results are created before the cheat check, so every call gets a fresh results
            // object.
            args.Results = new GiftGameResults(_spinDataProvider.CurrentSpinResult, args.Parameters.betAmount);
            results = args.Results;
            betAmount = args.Parameters.betAmount;
            if (args.Parameters is BonusGameCheatParams)
            {
                _currCheat = ((BonusGameCheatParams)args.Parameters).cheatValue;
                _isSpeedRun = ((BonusGameCheatParams)args.Parameters).speedRun;
            }
            yield return null;
        }

        /// <summary>
        /// Resolves one box in place and returns currentPayout plus whatever the box adds. A PRIZE
        /// box pays betAmount × multiplier, cast to long so fractions are dropped; for example, 150
        /// × 1.5 gives 225. In FTUE mode the multiplier is fixed at 1. A STAR adds only to the star
        /// count. The bonus types build a game object from the box and bet, then add giftBox.payout
        /// as it stands after that call.
        /// </summary>
        private long GetMicroGameResults(ref GiftBox giftBox, long currentPayout, bool ftue = false)
        {
            switch (giftBox.type)
            {
                case GiftGameType.PRIZE:
                    if (ftue)
                    {
                        giftBox.multiplier = 1f;
                        giftBox.payout = (long)((float)betAmount * giftBox.multiplier);
                    }
                    else
                    {
                        giftBox.multiplier = _tokenPrizeSet.PopNextOutcome().betMultiplier;
                        giftBox.payout = (long)((float)betAmount * giftBox.multiplier);
                    }
                    currentPayout += giftBox.payout;
                    break;
                case GiftGameType.STAR:
                    ((GiftGameResults)results).stars++;
                    break;
                case GiftGameType.FAKE_FOUL:
                    {
                        hasPartySaver = true;
                        // A new PartyFoulPrizeSet is built for each fake foul, and four outcomes
                        // are popped from it. These become missed values but add nothing to the
                        // payout.
                        PartyFoulPrizeSet partyFoulPrizeSet = new PartyFoulPrizeSet();
                        for (int i = 0; i < 4; i++)
                        {
                            giftBox.missedValues.Add((long)((float)betAmount * partyFoulPrizeSet.PopNextOutcome().multiplier));
                        }
                        break;
                    }
                case GiftGameType.DJ_BONUS:
                    new DJBonusGame(giftBox, betAmount);
                    currentPayout += giftBox.payout;
                    break;
                case GiftGameType.BALLOON_BONUS:
                    new BalloonBonusGame(giftBox, betAmount);
                    currentPayout += giftBox.payout;
                    break;
                case GiftGameType.FOUL:
                    new PartyFoulBonusGame(giftBox, betAmount);
                    currentPayout += giftBox.payout;
                    break;
            }
            return currentPayout;
        }

        private long GetPayout(float FTUEValue)
        {
            long num = 0L;
            hasPartySaver = false;
            // FTUE mode plays a fixed script of eight boxes: one prize, three stars, a DJ bonus, a
            // fake foul, a balloon bonus and a foul.
            if (_currCheat == BonusGameCheatParams.CheatValues.FTUE)
            {
                for (int i = 0; i < 8; i++)
                {
                    GiftBox giftBox;
                    switch (i)
                    {
                        case 0:
                            giftBox = new GiftBox(GiftGameType.PRIZE);
                            break;
                        case 1:
                            giftBox = new GiftBox(GiftGameType.STAR);
                            break;
                        case 2:
                            giftBox = new GiftBox(GiftGameType.STAR);
                            break;
                        case 3:
                            giftBox = new GiftBox(GiftGameType.STAR);
                            break;
                        case 4:
                            giftBox = new GiftBox(GiftGameType.DJ_BONUS);
                            break;
                        case 5:
                            giftBox = new GiftBox(GiftGameType.FAKE_FOUL);
                            break;
                        case 6:
                            giftBox = new GiftBox(GiftGameType.BALLOON_BONUS);
                            break;
                        case 7:
                            giftBox = new GiftBox(GiftGameType.FOUL);
                            break;
                        default:
                            giftBox = new GiftBox(GiftGameType.PRIZE);
                            break;
                    }
                    num = GetMicroGameResults(ref giftBox, num, true);
                    giftBox.currentTotal = num;
                    ((GiftGameResults)results).allGiftBoxes.Add(giftBox);
                }
            }
            else
            {
                // j is the draw limit and k the index of the box being kept. The loop also stops
                // early at the first FOUL.
                for (int j = 35, k = 0; k < j; k++)
                {
                    GiftBox giftBox = new GiftBox(_giftBoxSet.PopNextOutcome().type);
                    // The first box is never a FOUL. The set is rebuilt and redrawn until another
                    // type appears.
                    if (k == 0 && giftBox.type == GiftGameType.FOUL)
                    {
                        do
                        {
                            _giftBoxSet = new GiftGameSet();
                            giftBox = new GiftBox(_giftBoxSet.PopNextOutcome().type);
                        }
                        while (giftBox.type == GiftGameType.FOUL);
                    }
                    // With the AllBoxes cheat, a foul drawn before box 31 is replaced by further
                    // draws. Each discarded foul lowers j by one, which shortens the run by one
                    // box.
                    if (_currCheat == BonusGameCheatParams.CheatValues.AllBoxes && giftBox.type == GiftGameType.FOUL && k < 31)
                    {
                        while (giftBox.type == GiftGameType.FOUL)
                        {
                            j--;
                            giftBox = new GiftBox(_giftBoxSet.PopNextOutcome().type);
                        }
                    }
                    // The cheat overrides from here on replace the drawn box outright. LowBoxes,
                    // EnsureBalloon and EnsureDJ each force a FOUL as the second box, so those
                    // runs end after two boxes.
                    if (_currCheat == BonusGameCheatParams.CheatValues.LowBoxes && k == 1)
                    {
                        giftBox = new GiftBox(GiftGameType.FOUL);
                    }
                    // StarWin forces STAR boxes until the count reaches 12, then a FOUL that ends
                    // the run.
                    if (_currCheat == BonusGameCheatParams.CheatValues.StarWin)
                    {
                        if (((GiftGameResults)results).stars < 12)
                        {
                            giftBox = new GiftBox(GiftGameType.STAR);
                        }
                        else
                        {
                            giftBox = new GiftBox(GiftGameType.FOUL);
                        }
                    }
                    if (_currCheat == BonusGameCheatParams.CheatValues.EnsureBalloon)
                    {
                        if (k == 0)
                        {
                            giftBox = new GiftBox(GiftGameType.BALLOON_BONUS);
                        }
                        else if (k == 1)
                        {
                            giftBox = new GiftBox(GiftGameType.FOUL);
                        }
                    }
                    if (_currCheat == BonusGameCheatParams.CheatValues.EnsureDJ)
                    {
                        if (k == 0)
                        {
                            giftBox = new GiftBox(GiftGameType.DJ_BONUS);
                        }
                        else if (k == 1)
                        {
                            giftBox = new GiftBox(GiftGameType.FOUL);
                        }
                    }
                    giftBox.isSpeedRun = _isSpeedRun;
                    num = GetMicroGameResults(ref giftBox, num, false);
                    giftBox.currentTotal = num;
                    ((GiftGameResults)results).allGiftBoxes.Add(giftBox);
                    // A FOUL box is stored in the list before it ends the run.
                    if (giftBox.type == GiftGameType.FOUL)
                    {
                        break;
                    }
                }
            }
            // The star count is read before any cheat boxes are appended below.
            int stars = ((GiftGameResults)results).stars;
            // When no fake foul came up, one is appended and then moved by two swaps. With five
            // boxes after the append, index runs from 0 to 3. For index 1 the order becomes b0,
            // fake, b2, b1, b3, so the former last box stays last. For index 3 the two swaps
            // cancel and the fake foul stays last.
            if (_currCheat == BonusGameCheatParams.CheatValues.EnsurePartySaver && !hasPartySaver)
            {
                GiftBox giftBox = new GiftBox(GiftGameType.FAKE_FOUL);
                PartyFoulPrizeSet partyFoulPrizeSet = new PartyFoulPrizeSet();
                for (int l = 0; l < 4; l++)
                {
                    giftBox.missedValues.Add((long)((float)betAmount * partyFoulPrizeSet.PopNextOutcome().multiplier));
                }
                giftBox.currentTotal = num;
                giftBox.isSpeedRun = _isSpeedRun;
                ((GiftGameResults)results).allGiftBoxes.Add(giftBox);
                int count = ((GiftGameResults)results).allGiftBoxes.Count;
                int index = new System.Random().Next(count - 1);
                GiftBox value = ((GiftGameResults)results).allGiftBoxes[index];
                ((GiftGameResults)results).allGiftBoxes[index] = ((GiftGameResults)results).allGiftBoxes[count - 1];
                ((GiftGameResults)results).allGiftBoxes[count - 1] = value;
                value = ((GiftGameResults)results).allGiftBoxes[count - 2];
                ((GiftGameResults)results).allGiftBoxes[count - 2] = ((GiftGameResults)results).allGiftBoxes[count - 1];
                ((GiftGameResults)results).allGiftBoxes[count - 1] = value;
            }
            int count2 = ((GiftGameResults)results).allGiftBoxes.Count;
            // With the AllBoxes cheat, if the run ended without a FOUL because the draw limit ran
            // out, a FOUL box is appended and its payout is added.
            if (_currCheat == BonusGameCheatParams.CheatValues.AllBoxes && ((GiftGameResults)results).allGiftBoxes[count2 - 1].type != GiftGameType.FOUL)
            {
                GiftBox giftBox = new GiftBox(GiftGameType.FOUL);
                new PartyFoulBonusGame(giftBox, betAmount);
                num += giftBox.payout;
                giftBox.isSpeedRun = _isSpeedRun;
                ((GiftGameResults)results).allGiftBoxes.Add(giftBox);
            }
            // The star bonuses stack because the checks are independent. Exactly 12 stars pays 500
            // + 100 + 50 + 5 = 655 × bet, for example 655,000 on a bet of 1,000. Nine or more
            // stars other than 12 pays 155 × bet, 6 to 8 stars pays 55 × bet, and 3 to 5 stars
            // pays 5 × bet.
            if (stars == 12)
            {
                num += betAmount * 500;
            }
            if (stars >= 9)
            {
                num += betAmount * 100;
            }
            if (stars >= 6)
            {
                num += betAmount * 50;
            }
            if (stars >= 3)
            {
                num += betAmount * 5;
            }
            return num;
        }
    }
}
