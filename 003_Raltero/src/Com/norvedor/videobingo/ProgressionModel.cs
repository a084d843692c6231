/*
 * Holds flags for whether the metagame and the puzzle feature are active; the metagame flag is
 * read once at construction from the container manager's "videobingo.metagame.isEnabled" feature
 * setting.
 */
using RALTERO.Clients;
using RALTERO.Unified;
using Zenject;
using AccountModel = RALTERO.Unified.v1.Models.AccountModel;

namespace com.norvedor.videobingo
{
    public class ProgressionModel : VBModel
    {
        private bool _isMetagameActive;
        private bool _isPuzzleActive ;

        public bool isMetaGameActive
        {
            get { return _isMetagameActive; }
            set { _isMetagameActive = value; }
        }

        public bool isPuzzleActive
        {
            get { return _isPuzzleActive; }
            set { _isPuzzleActive = value; }
        }

        public ProgressionModel(IContainerManager containerManager)
        {
            isMetaGameActive = containerManager.IsFeatureEnabled("videobingo.metagame.isEnabled", true);
            // isPuzzleActive has not been assigned at this point, so the breadcrumb always logs it
            // as false.
            VBLog.LeaveBreadcrumb("isMetaGameActive = "+isMetaGameActive + ",  isPuzzleActive = " + isPuzzleActive);
        }
    }
}
