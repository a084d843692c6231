/*
 * Mediator for a bingo ball view. When it registers, it runs the base registration, initialises
 * the injected view and then passes the injected asset manager to that view.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class BingoBallMediator: VBMediator
    {
        private BingoBallView _view;

        [Inject]
        public BingoBallView view
        {
            get
            {
                return _view;
            }

            set
            {
                _view = value;
                // Points the base mediator's view field at the same object as this typed property.
                base.view = value;
            }
        }

        [Inject]
        public OnBingoNumberCallSignal onBingoNumberCall { get; set; }

        [Inject]
        public AssetManager assetManager { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            view.InitView();
            view.assetManager = assetManager;
        }

    }
}
