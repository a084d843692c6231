/*
 * Parameterless signal, dispatched after progression data has been stored.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
	public class OnUpdateProgressionData : Signal
	{
		public OnUpdateProgressionData()
		{
		
		}
	}
}
