/*
 * Keys for the two big win voice-over clips.
 */
namespace Raltero.Slots.WinPresentation.Features.BigWin
{
    public enum BigWinVoiceOvers
    {
        VO_MY_WORD,
        VO_LUCK_FORTUNE
    }
}
