namespace Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage
{
    /// <summary>
    /// Backed by short with fixed values. None is 3, not 0, so an unset field reads as Dravelia.
    /// </summary>
    public enum GameProvider : short
    {
        Dravelia = 0,
        Pelvonia = 1,
        QS = 2,
        None = 3
    }
}
