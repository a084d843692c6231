/*
 * Exception thrown by TileViewPool.Pop when the pool holds no tiles.
 */
using System;

namespace Raltero.Slots.Tiles.Factories.Exceptions
{
	public class ObjectPoolEmptyException : Exception
	{
		public ObjectPoolEmptyException(string message) : base(message)
		{
			
		}
	}
}
