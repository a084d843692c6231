/*
 * Daub payload naming a card and cell, always with the normal daub type.
 */
namespace com.norvedor.videobingo {
	public class CalledCardNumberVO : DaubVO {
		public CalledCardNumberVO(int cardId, int cellId) : base (cardId, cellId, ENUM_DAUB_TYPE.NORMAL) { }
  }
}
