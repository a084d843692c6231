namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    /// <summary>
    /// There is only one mode, so REEL_START is also the default value.
    /// </summary>
    public enum AnimationReelTriggerMode
    {
        REEL_START
    }
}
