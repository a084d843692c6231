/*
 * Repeats DWEvent's double-game outcome names with identical values; DOUBLEGAME_COMPLETE is again
 * a static field, not a const.
 */
using UnityEngine;

public class DwPokerEvents
{

    //DOUBLEGAMEVIEW
    public const string DOUBLEGAME_LOSE = "DOUBLEGAME_LOSE";
    public const string DOUBLEGAME_WIN = "DOUBLEGAME_WIN";
    public const string DOUBLEGAME_PUSH = "DOUBLEGAME_PUSH";
    public const string DOUBLEGAME_FINAL = "DOUBLEGAME_FINAL";
    public static string DOUBLEGAME_COMPLETE = "DOUBLEGAME_COMPLETE";
  
}
