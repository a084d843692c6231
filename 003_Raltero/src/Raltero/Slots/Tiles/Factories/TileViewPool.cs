/*
 * Bounded FIFO queue of poolable tiles; Push resets each accepted item and refuses items once
 * capacity is reached, and Pop throws when empty.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Tiles.Factories.Exceptions;

namespace Raltero.Slots.Tiles.Factories
{
	public class TileViewPool : IDisposable
	{
		private readonly int _capacity;

		private Queue<IPoolabe<TileView>> items;

		public bool IsEmpty
		{
			get => items.Count == 0; 
		}

		public int Count
		{
			get => items.Count;
		}

		public int Capacity
		{
			get => _capacity;
		}

		public TileViewPool(int capacity = TileViewFactory.POOL_INITIAL_SIZE)
		{
			items = new Queue<IPoolabe<TileView>>(_capacity = capacity);
		}

		/// <summary>
		/// Returns false when full, leaving the item untouched; TileViewFactory checks Count itself
		/// before pushing.
		/// </summary>
		public bool Push(IPoolabe<TileView> item)
		{
			if (items.Count < _capacity) {
				item.Reset( );
				items.Enqueue(item);

				return true;
			}

			return false;
		}

		public IPoolabe<TileView> Pop()
		{
			if (IsEmpty) {
				throw new ObjectPoolEmptyException("Called method Pop  on an empty tile view pool");
			}

			return items.Dequeue( );
		}

		public void Dispose()
		{
			items.Clear( );
		}
	}
}
