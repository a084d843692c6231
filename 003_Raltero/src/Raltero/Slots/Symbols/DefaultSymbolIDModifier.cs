/*
 * Pass-through modifier that returns every symbol ID unchanged, whatever the reel index.
 */
using Raltero.Slots;

namespace Raltero.Slots.Symbols
{
	public class DefaultSymbolIDModifier : ISymbolIDModifier
	{
		public string ModifySymbolID(string symbolId, int reelIndex)
		{
			return symbolId;
		}
	}
}
