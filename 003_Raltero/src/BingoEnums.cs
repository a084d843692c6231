/// <summary>
/// How a number stands on a card or board: not yet called, called and daubed, and the special
/// markings (bonus, special, wild-mode fake daub, expired).
/// </summary>
public enum BINGO_BALL_SCORE_STATE
{
    UNPLAYED,
    SELECTED,
    PLAYED,
    BONUS,
    SPECIAL,
    FAKEDAUBED,
    EXPIRED
}

/// <summary>
/// Why the game is paused. Each value is a bit index in the game's pause flags, so the game stays
/// paused while any reason is set.
/// </summary>
public enum BINGO_PAUSE_STATE
{
    PLAYER,
    HELP,
    DIALOG,
    FANFARE,
    MINIGAME,
    APPLICATION
}

/// <summary>
/// Column letter of a ball: B 1-15, I 16-30, N 31-45, G 46-60, O 61-75, ERROR otherwise.
/// </summary>
public enum BINGO_LETTER
{
    B,
    I,
    N,
    G,
    O,
    ERROR
}

/// <summary>
/// Phase of a classic bingo game.
/// </summary>
public enum BINGO_GAME_STATE
{
    INITIALIZING,
    SETUP,
    PLAYING,
    PAUSED,
    RESULTS
}
