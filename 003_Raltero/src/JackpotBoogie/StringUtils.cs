/*
 * Formats whole numbers with digit grouping. When truncating, it shortens values longer than
 * maxDigits nines to a K or M figure with at most one decimal.
 */
namespace JackpotBoogie
{
	public static class StringUtils
	{
		public static string FormatNumberString(long value, bool truncate = false, int maxDigits = 6)
		{
			if (truncate) {
                if (value == 0) {
                    return "0";
                }
                if (maxDigits < 1 || maxDigits > 14) {
                    maxDigits = 1;
                }

                string searchStr = "";
                for (int i = 0; i < maxDigits; i++) {
                    searchStr += "9";
                }
                long search = long.Parse(searchStr);

                float formattedPoints = value;
                string append = "";
                // With maxDigits 6, 1,234,567 becomes "1.2M"; with maxDigits 3, 12,345 becomes
                // "12.3K" while 500 stays "500". A maxDigits outside 1 to 14 falls back to 1.
                if (formattedPoints > search) {
                    if (formattedPoints >= 999999.0f) {
                        formattedPoints /= 1000000.0f;
                        append = "M";
                    }
                    else if (formattedPoints >= 999.0f) {
                        formattedPoints /= 1000.0f;
                        append = "K";
                    }
                }
				return string.Format ("{0:#,#.#}", formattedPoints) + append;
			} else {
				return string.Format ("{0:n0}", value);
			}
		}
	}

}
