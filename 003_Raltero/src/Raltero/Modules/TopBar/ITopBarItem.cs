/*
 * Declares a top bar item that can be shown, hidden or set active.
 */
namespace Raltero.Modules.TopBar
{
    public interface ITopBarItem
    {
        void Show();
        void Hide();
        void SetActive(bool active);
    }
}
