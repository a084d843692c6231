/*
 * Declares calls that open feedback, privacy-control and bootstrap help URLs; the last takes a
 * login flag and a response string.
 */
using Frame.Authentication;
 
namespace Raltero.Modules.Settings
{
    public interface IWufooHelper
    {
        void OpenFeedbackUrl();
        void OpenPrivacyControlsUrl();
        void OpenBootstrapHelpUrl(bool isLogin, string seamResponse);
    }
}
