namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    /// <summary>
    /// REEL_START is the default value; SpinSlowDown starts hot reel animations as the reels slow down.
    /// </summary>
    public enum AnimationReelTriggerMode
    {
        REEL_START,
        SpinSlowDown
    }
}
