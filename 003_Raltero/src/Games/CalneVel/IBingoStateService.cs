/*
 * Calls that show or close progression, report readiness and set the pip label text.
 */
namespace Games.CalneVel
{
    public interface IBingoStateService
    {
        void ShowProgression();
        void CloseProgression();
        void ReportModelReady();
        void UpdatePipLabel(string label);
    }
}
