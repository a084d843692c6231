/*
 * Five of a kind sound keys: a voice-over and a sound effect.
 */
namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    public enum FOAKSFX
    {
        FOAKVoiceOver,
        FiveOfAKindSFX
    }
}
