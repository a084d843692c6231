/*
 * Signal types for puzzle pieces: a click carries the piece id, while the highlight and gray
 * signals carry a piece id and an on/off flag.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzlePieceClicked : com.norvedor.videobingo.zenject.Signal<int>
    {
        public PuzzlePieceClicked()
        {
        }
    }

	public class PuzzlePieceHighlight : com.norvedor.videobingo.zenject.Signal<int,bool>
	{
		public PuzzlePieceHighlight()
		{
		}
	}

	public class PuzzlePieceGrayed : com.norvedor.videobingo.zenject.Signal<int,bool>
	{
		public PuzzlePieceGrayed()
		{
		}
	}
}
