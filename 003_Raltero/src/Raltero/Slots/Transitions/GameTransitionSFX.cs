/*
 * Names the transition and background sound cues, valued 0 to 5 in order.
 */
namespace Raltero.Slots.Transitions {
    public enum GameTransitionSFX  {
        FreeSpinsIntro,
        FreeSpinsOutro,
        BaseBackground,
        BonusBackground,
        FreeSpinsTotal,
        OpeningTitle
    }
}
