/*
 * Declares a progress display that can be reset, raised by a normalized increment or set to a
 * normalized value.
 */
namespace Raltero.Modules.LoadingScreen
{
    public interface ILoadingScreen
    {
        void ResetProgress();
        void IncreaseProgress(float normalizedIncrease);
        void SetProgress(float normalizedProgress);
    }
}
