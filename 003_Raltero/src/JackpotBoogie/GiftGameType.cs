/*
 * Gift game kinds numbered 1 to 6, so the default value 0 matches none of them.
 */
namespace JackpotBoogie
{
    public enum GiftGameType
    {
        STAR = 1, 
        BALLOON_BONUS = 2,
        DJ_BONUS = 3,
        FOUL = 4,
        FAKE_FOUL = 5,
        PRIZE = 6
    }
}
