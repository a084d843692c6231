/*
 * Parameterless signal, dispatched when the metagame is first marked complete.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
	public class OnTLCCompleteSignal: Signal
	{
		public OnTLCCompleteSignal()
		{
		
		}
	}
}
