/*
 * Rewrites a symbol ID through the reel replacement model and, when one is injected, the scatter
 * bucks model.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Symbols;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Zenject;

namespace Raltero.Slots.Symbols
{
	public class SubstitutionAndReplacementSymbolIDModifier : ISymbolIDModifier
	{
		private IReelsReplacementModel _reelsReplacementModel;
		private IScatterBucksModel _scatterBucksModel;

		[Inject]
		public void Init(IReelsReplacementModel reelsReplacementModel, [InjectOptional]IScatterBucksModel scatterBucksModel = null){
			_scatterBucksModel = scatterBucksModel;
			_reelsReplacementModel = reelsReplacementModel;
		}
		
		public string ModifySymbolID(string symbolId, int reelIndex)
		{
			// Checks run in order and only the first match applies: replacement uses the reel
			// index alone, substitution also the original ID, and scatter bucks is skipped when
			// that model was not bound.
			if (_reelsReplacementModel.IsReplacementSymbol(symbolId)) {
				symbolId = _reelsReplacementModel.GetReplacmentSymbol(reelIndex);
			} else if (_reelsReplacementModel.IsSubstitutionSymbol(symbolId)) {
				symbolId = _reelsReplacementModel.GetSubstitutionSymbol(symbolId, reelIndex);
			} else if (_scatterBucksModel != null && _scatterBucksModel.IsScatterBucks(symbolId)) {
				symbolId = _scatterBucksModel.GetScatterBucksSymbolId(symbolId, reelIndex);
			}
			return symbolId;
		}
	}
}
