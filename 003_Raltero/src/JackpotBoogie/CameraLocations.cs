/*
 * Camera positions for reels, minigame scenes, paytable and intros, numbered from 1, so the
 * default value 0 matches no member.
 */
namespace JackpotBoogie
{
    public enum CameraLocations
    {
        Reels = 1, Minigame = 2, ReelsPulledBack = 3, ReelsPulledIn = 4, MinigameDJ = 5,
        MinigameBalloon = 6, MinigamePartyFoul = 7, MinigameStarPrize = 8, MinigameIntro = 9,
        Paytable = 10, MinigameFanfare = 11, GameIntro = 12, ReelStart = 13
    }
}
