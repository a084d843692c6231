/*
 * Exposes Frame's coin formatter, passing the amount through unchanged.
 */
namespace Raltero.Common.Utils
{
	public class FormattingTools
	{
		public static string FormatCoins(long amount)
		{
			return Frame.Utils.FormattingTools.FormatCoins(amount);
		}
	}
}
