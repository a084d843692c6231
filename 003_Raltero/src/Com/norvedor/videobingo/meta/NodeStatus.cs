/*
 * Signal carrying a sorted id-to-status-name map plus a boolean flag.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
	public class NodeStatus: Signal<SortedDictionary<int,string>, bool>
	{
		public NodeStatus()
		{
		
		}
	}
}
