using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Class to group all the mediators for the Main Screen in a single parent object
    /// </summary>
    public class MainGameGroupMediator : VBSceneMediator
    {
        private MainGameGroupView _view;

        [Inject]
        new public MainGameGroupView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        public override void OnInit()
        {
            base.OnInit();
            this.view.InitView();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
