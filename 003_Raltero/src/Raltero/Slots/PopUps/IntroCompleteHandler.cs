/*
 * Single-method callback for when an intro completes.
 */
namespace Raltero.Slots.PopUps
{
    public interface IntroCompleteHandler
    {
        void OnIntroComplete();
    }
}
