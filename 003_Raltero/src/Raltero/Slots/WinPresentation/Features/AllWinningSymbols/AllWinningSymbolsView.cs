/*
 * Relays the all-winning-symbols model's requests to the maskable dark overlay. On a show request
 * the overlay receives the winning world positions and the tile size; on a hide request the
 * overlay is hidden. Handlers are attached once, at injection.
 */
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.WinPresentation.Features.BigWin;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
	public class AllWinningSymbolsView : MonoBehaviour
	{
		private MaskableDarkOverlayView darkOverlayView;
		private IAllWinningSymbolsPM winningSymbolsPM;
		
		[Inject]
		private void Init(IAllWinningSymbolsPM winningSymbolsPM, MaskableDarkOverlayView darkOverlayView)
		{
			this.winningSymbolsPM = winningSymbolsPM;
			this.winningSymbolsPM.HideRequested += OnHideRequested;
			this.winningSymbolsPM.ShowRequested += OnShowRequested;
			this.darkOverlayView = darkOverlayView;
		}
		
		public void OnHideRequested()
		{
			this.darkOverlayView.Hide();
		}

		public void OnShowRequested(Vector2[] winPositions, Vector2 tileInfo)
		{
			darkOverlayView.Show(winPositions, tileInfo);
		}
	}
}
