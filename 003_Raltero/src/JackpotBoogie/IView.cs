/*
 * Minimal view contract: show, hide, and report whether it is currently visible.
 */
namespace JackpotBoogie
{
    public interface IView
    {
        bool IsVisible { get; }
        void Show();
        void Hide();
    }
}
