/*
 * Daub payload naming a card and cell, always with the normal daub type.
 */
namespace com.norvedor.videobingo {
	public class BingoAnticipationVO : DaubVO {
		public BingoAnticipationVO(int cardId, int cellId) : base (cardId, cellId, ENUM_DAUB_TYPE.NORMAL) { }
	}
}
