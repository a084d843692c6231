/*
 * Models one called bingo ball. The constructor stores the number and derives its column letter,
 * and special-ball state is layered on top through BallType and SpecialType. Setting SpecialType
 * to a numberless type zeroes the number, and ForceNumbered can set it again later.
 */
using UnityEngine;

public class BingoBall
{
    public BINGO_LETTER Letter { get { return letter; } }
    public int Number { get { return number; } }

    //Special Ball code
    public BINGO_BALL_SCORE_STATE BallType { get; set; }
    /// <summary>
    /// Assigning false leaves BallType unchanged, so this setter cannot turn a special ball back
    /// into a normal one.
    /// </summary>
    public bool IsSpecial { get { return BallType == BINGO_BALL_SCORE_STATE.SPECIAL; } set { if (value == true) BallType = BINGO_BALL_SCORE_STATE.SPECIAL; } }
    private string specialType;
    public string SpecialType
    {
        get
        {
            return specialType;
        }
        set
        {
            specialType = value;
            if (BingoSpecialBallType.GetType(value).numberless){
                number = 0;
            }
        }
    }
    public bool Numberless
    {
        get
        {
            // A ball that is not special is never numberless, even when its number is 0.
            if (!IsSpecial){
                return false;
            }
            return BingoSpecialBallType.GetType(SpecialType).numberless;
        }
    }

    private BINGO_LETTER letter;
    private int number;
    private bool purchased;
    public bool Purchased { get { return purchased; } set { purchased = value; } }

    // Construct a BingoBall from its number
    public BingoBall(int ballValue)
    {
        number = ballValue;
        letter = NumberToLetter(ballValue);
    }

    // Simple utility to match numbers to letters 
    BINGO_LETTER NumberToLetter(int number)
    {
        if (number <= 15)
        {
            return BINGO_LETTER.B;
        }
        else if ((number > 15) && (number <= 30))
        {
            return BINGO_LETTER.I;
        }
        else if ((number > 30) && (number <= 45))
        {
            return BINGO_LETTER.N;
        }
        else if ((number > 45) && (number <= 60))
        {
            return BINGO_LETTER.G;
        }
        else if ((number > 60) && (number <= 75))
        {
            return BINGO_LETTER.O;
        }
        else
        {
            return BINGO_LETTER.ERROR;
        }

    }

    /// <summary>
    /// Forces ball to be a certain number
    /// </summary>
    /// <param name="num">New number for this ball.</param>
    public void ForceNumbered(int num)
    {
        // Letter is not recomputed here, so it keeps the column set at construction.
        number = num;
    }
}
