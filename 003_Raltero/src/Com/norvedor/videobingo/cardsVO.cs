using System.Collections.Generic;
using System.Linq;

namespace com.norvedor.videobingo {
	/// <summary>
	/// A group of cards; ToString throws when cardsdata is null.
	/// </summary>
	public class CardsVO {
		//List of cards
		public List<CardVO> cardsdata { get; set; }
		public override string ToString() {
			var cardStr = cardsdata.Select (c => c.ToString ()); // turns each dataset into a string
			return string.Format ("{{cardsdata:{0}}}", string.Join (", ", cardStr.ToArray ()));
		}
	}
	
}
