/*
 * String codes for bingo game events. They are static readonly fields, so they are read at run
 * time rather than baked into callers as constants. Speed has the same value as
 * CardGameEventCode.Speed, so the code alone does not tell which game sent it.
 */
namespace Raltero.Modules.Games
{
    public static class BingoGameEventCode
    {
        public static readonly string BingoSessionBegins = "BINGOB";
        public static readonly string BingoSessionEnds = "BINGOE";
        public static readonly string Daubed = "DAUBED";
        public static readonly string BingoLine = "BINGOLINE";
        public static readonly string Speed = "SPEED";
        public static readonly string Pause = "PAUSE";
        public static readonly string Restart = "RESTART";
        public static readonly string Hide = "HIDE";
        public static readonly string Board = "BOARD";
        public static readonly string Purchase = "PURCHASE";
        public static readonly string Jackpot = "JACKPOT";
    }
}
