/*
 * Declares the shared enums for bingo card columns, pause sources, game and screen states, ball,
 * daub and payout kinds, and load modes, plus a parameterless callback delegate. Members count up
 * from zero unless given a value, so reordering them changes any stored or compared number.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public enum ENUM_BINGO
    {
        B,
        I,
        N,
        G,
        O,

        /// <summary>
        /// DEFAULT is -1, outside the 0 to 4 used by B through O, so it can mark "no column"
        /// without clashing with a real column.
        /// </summary>
        DEFAULT = -1
    }

    public enum ENUM_PAUSE_TYPE
    {
        CONTAINER,
        METAGAME,
        DIALOG,
        PURCHASING,
        NONE,
    }

    public enum ENUM_CALLER_PAUSE_TYPE
    {
        BUTTON,
        WILDBALL,
        DEFAULT,
    }

    public enum ENUM_GAME_STATE
    {
        NONE,
        WAGER_SCREEN,
        MAIN_GAME,
        META_GAME,
        GAME_END,
        PLAY_AGAIN_DIALOG,
        AUTO_OPEN_META_GAME,
        PUZZLE_GAME
    }

    public enum E_MAIN_GAME_TYPE
    {
        DEFAULT,
        PathFinder
    }

    public enum ENUM_BALL_TYPE
    {
        normal, prize, wild, bonus
    }

    public enum ENUM_DAUB_TYPE
    {
        NONE, NORMAL, SINGLEDAUB_BOOST, EXTRADAUBS_BOOST, PRIZE, BONUS, WILD
    }

    public enum ENUM_DAUB_SPRITE_TYPE
    {
        /// <summary>
        /// The first seven members match ENUM_DAUB_TYPE name for name and number for number (NONE 0
        /// through WILD 6); the extra sprite kinds follow them.
        /// </summary>
        NONE, NORMAL, SINGLEDAUB_BOOST, EXTRADAUBS_BOOST, PRIZE, BONUS, WILD, WILD_SELECTION, WILD_UNAVAILABLE, PATHFINDER
    }

    public enum ENUM_PAYOUT_BINGO_TYPE
    {
        Single, Double, Triple, Mega, Bonus, Prize
    }

    public enum ENUM_SCREEN_TYPE
    {
        NONE, MAIN_GAME, META_GAME, PUZZLE_GAME
    }

    public enum GameLoadState
    {
        /// <summary>
        /// With None at -1, GameDefaultLoad is 0 and NewGame is 4.
        /// </summary>
        None = -1,
        GameDefaultLoad,
        GameSavedReload,
        GameReplayLoad,
        GameSavedInitLoad,
        NewGame
    }

    public delegate void CoinAnimCallback();
}
