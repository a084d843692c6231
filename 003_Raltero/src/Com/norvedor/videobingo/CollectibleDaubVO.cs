/*
 * Mutable record of a collectible on a card cell; count is one unless the constructor is given
 * another value.
 */
namespace com.norvedor.videobingo {
	public class CollectibleDaubVO {
		public int cardId { get; set; }
		public int cellId { get; set; }
		public int collectibleId { get; set; }
		public int count { get; set; }
		
		public CollectibleDaubVO(int cardId, int cellId, int collectibleId, int count = 1)
		{
			this.cardId = cardId;
			this.cellId = cellId;
			this.collectibleId = collectibleId;
			this.count = count;
		}
	}
}
