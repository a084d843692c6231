/*
 * Five hot reel audio cues, HotReel1 to HotReel5, valued 0 to 4.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public enum HotReelAudio
    {
        HotReel1,
        HotReel2,
        HotReel3,
        HotReel4,
        HotReel5
    }
}
