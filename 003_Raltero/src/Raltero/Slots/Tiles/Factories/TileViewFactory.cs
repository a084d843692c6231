/*
 * Hands out TileView instances from per-symbol pools, creating new ones only when a pool is empty.
 * The constructor pre-fills one pool per symbol the symbol factory lists, up to each pool's
 * capacity. Tiles come back through their ReturnToPoolRequested event and are parked, or destroyed
 * once their pool is full.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Factories.Exceptions;
using UnityEngine;

namespace Raltero.Slots.Tiles.Factories
{
	public class TileViewFactory : ITileViewFactory, IDisposable
	{
		/// <summary>
		/// Pool capacity used for every symbol when no symbol set is given.
		/// </summary>
		public const int POOL_INITIAL_SIZE = 15;

		protected readonly IReelSymbolFactory _symbolFactory;

		private readonly Transform _poolContainer;
		private readonly GameSymbolsSet _symbolSet;
		private readonly Dictionary<string, TileViewPool> _pools = new Dictionary<string, TileViewPool>( );

		public TileViewFactory(IReelSymbolFactory reelSymbolsFactory, GameSymbolsSet symbolSet = null, Transform poolContainer = null)
		{
			_symbolFactory = reelSymbolsFactory;
			_poolContainer = poolContainer;
			_symbolSet = symbolSet;
			FillPool( );
		}

		public TileView Create(string reelSymbolsId, int index)
		{
			TileViewPool pool = GetPool(reelSymbolsId);
			TileView tile;
			// An empty pool is not an error here; a new tile is built and joins the pool on return
			// if there is room.
			if (pool.IsEmpty) {
				tile = CreateNewInstance(reelSymbolsId, index);
			} else {
				IPoolabe<TileView> poolableTile = pool.Pop( );
				tile = poolableTile.GetValue( );
			}

			// Subscribed on each hand-out and removed again in ReturnToPool, so a reused tile
			// holds one handler at a time.
			tile.ReturnToPoolRequested += new Action<IPoolabe<TileView>>(ReturnToPool);
			// Throws when the prefab has no ReelSymbolInfo component.
			tile.Init(index, GetReelSymbolInfo(tile.gameObject), reelSymbolsId);
			tile.gameObject.SetActive(true);
			return tile;
		}

		private ReelSymbolInfoVO GetReelSymbolInfo(GameObject reelSymbolGameObject)
		{
			ReelSymbolInfo reelSymbolInfo = reelSymbolGameObject.GetComponent<ReelSymbolInfo>( );
			if (reelSymbolInfo == null) {
				throw new Exception("Reel symbol prefab is missing a ReelSymbolInfo component");
			}
			return reelSymbolInfo.info;
		}

		private TileViewPool GetPool(string symbolId)
		{
			TileViewPool pool = null;
			if (_pools.ContainsKey(symbolId)) {
				pool = _pools[symbolId];
			} else {
				GameSymbolId gameSymbolId = null;
				// Without a symbol set any ID gets a pool of 15; with one, only IDs it defines get
				// a pool, sized by that symbol's PoolSize, and any other ID throws
				// ArgumentException.
				if ((_symbolSet == null) || (_symbolSet.SymbolsMap.TryGetValue(symbolId, out gameSymbolId))) {
					pool = new TileViewPool((_symbolSet != null) ? gameSymbolId.PoolSize : POOL_INITIAL_SIZE);
					_pools[symbolId] = pool;
				} else {
					throw new ArgumentException($"Symbol with ID = '{symbolId}' is not defined");
				}
			}

			return pool;
		}

		protected virtual TileView CreateNewInstance(string symbolId, int index)
		{
			return _symbolFactory.Create(symbolId).AddComponent<TileView>();
		}

		protected void ReturnToPool(IPoolabe<TileView> item)
		{
			TileViewPool pool = GetPool(item.GetValue().SymbolId);

			item.ReturnToPoolRequested -= ReturnToPool;
			// Push also resets the tile; tiles beyond capacity are destroyed instead.
			if (pool.Count < pool.Capacity) {
				pool.Push(item);
				MoveTileOutOfScreen(item.GetValue());
				if (_poolContainer != null) {
					item.GetValue().transform.parent = _poolContainer;
				}
			} else {
				UnityEngine.Object.Destroy(item.GetValue().gameObject);
			}
		}

		private void FillPool()
		{
			for (var index = 0; index < _symbolFactory.SymbolIDs.Count; index++) {
				var symbolId = _symbolFactory.SymbolIDs[index];
				// An ID listed by the symbol factory but absent from the symbol set throws here,
				// during construction.
				TileViewPool pool = GetPool(symbolId);

				while (pool.Count < pool.Capacity) {
					TileView tile = CreateNewInstance(symbolId, 0);
					tile.Init(0, GetReelSymbolInfo(tile.gameObject), symbolId);
					MoveTileOutOfScreen(tile);
					pool.Push(tile);
					if (_poolContainer != null) {
						tile.transform.parent = _poolContainer;
					}
				}
			}
		}

		private static void MoveTileOutOfScreen(TileView tile)
		{
			// Pooled tiles are moved to this fixed position rather than deactivated here; Create
			// calls SetActive(true) on hand-out.
			tile.transform.position = new Vector3(500f, 500f, 0);
		}

		/// <summary>
		/// Clears each pool's queue and the map; the tile GameObjects themselves are not destroyed
		/// here.
		/// </summary>
		public void Dispose()
		{
			foreach (var pool in _pools) {
				pool.Value.Dispose( );
			}
			_pools.Clear( );
		}
	}
}
