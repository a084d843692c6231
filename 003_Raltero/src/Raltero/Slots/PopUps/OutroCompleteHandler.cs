/*
 * Single-method callback for when an outro completes.
 */
namespace Raltero.Slots.PopUps
{
    public interface OutroCompleteHandler
    {
        void OnOutroComplete();
    }
}
