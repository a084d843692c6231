/*
 * Mediates a collectible cell view and subscribes to the valid-daub signal once initialised.
 */
using Zenject;

namespace com.norvedor.videobingo
{
	public class CollectibleCellMediator : VBSceneMediator
	{
		private CollectibleCellView _view;
		
		[Inject]
		public CollectibleCellView view
		{
			get => _view;
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		[Inject]
		public OnValidDaub onValidDaubSignal { get; set; }

		public override void OnInit()
		{
			base.OnInit();
			onValidDaubSignal.AddListener(OnValidDaubReceived);
		}

		private void OnValidDaubReceived(DaubVO vo)
		{
			
		}
	}

}
