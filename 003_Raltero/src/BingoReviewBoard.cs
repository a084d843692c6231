/*
 * A number grid holder that ignores both the number objects handed to it and every request to mark
 * a number.
 */
using UnityEngine;

public class BingoReviewBoard : BingoNumberGridHolder {

    public override void ReceiveNumberObjects(BingoBoardNumber[] numberArray) {
        // Do Nothing
    }
    public override void MarkBoardNumber(int number, BINGO_BALL_SCORE_STATE state) {
        // Do Nothing
    }

}
