/*
 * Exposes a single read-write KeepAlive boolean.
 */
using UnityEngine;

namespace Frame.Device
{
	public interface IKeepAliveService
	{
		bool KeepAlive { get; set; }
	}
}
