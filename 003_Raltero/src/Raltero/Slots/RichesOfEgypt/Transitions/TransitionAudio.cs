/*
 * Names the transition and ambience audio cues, Intro to Hotmode, valued 0 to 6.
 */
namespace Raltero.Slots.RichesOfEgypt.Transitions
{
    public enum TransitionAudio {
        Intro,
        Basegame,
        WelcomeToMyWorld,
        FreespinsTransition,
        FreespinsOutro,
        FreespinsAmbiance,
        Hotmode
    }
}
