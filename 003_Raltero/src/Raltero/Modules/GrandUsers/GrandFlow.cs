namespace Raltero.Modules.GrandUsers
{
    /// <summary>
    /// Guided flows the player completes once; the value names are the FTUE keys stored on the
    /// user, read with nameof.
    /// </summary>
    public enum GrandFlow
    {
        winnersRushStart,
        winnersRushEndOfEvent,
        winnersRushPromotion,
        winnersRushDemotion
    }
}
