/*
 * Base for objects that own a BingoNumberGrid; the grid sets NumberGrid itself, and subclasses
 * override the empty hooks.
 */
using UnityEngine;

public class BingoNumberGridHolder : MonoBehaviour
{
    public BingoNumberGrid NumberGrid { get; set; }

    public virtual void ReceiveNumberObjects(BingoBoardNumber[] numberArray)
    {
    }

    public virtual void MarkBoardNumber(int number, BINGO_BALL_SCORE_STATE state)
    {
    }
}
