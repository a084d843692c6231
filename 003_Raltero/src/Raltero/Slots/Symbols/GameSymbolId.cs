/*
 * Serializable description of one symbol: its string ID and text, base and bonus game numbers,
 * tile height, whether random substitution may pick it, and how many pooled tiles it gets.
 */
using UnityEngine;

namespace Raltero.Slots.Symbols
{
	[System.Serializable]
	public class GameSymbolId
	{
		/// <summary>
		/// Marker for an unset game number; HasValue is false only when the base game number equals
		/// it, so a symbol built with -1 counts as having none.
		/// </summary>
		private const int UNDEFINED = -1;

		[SerializeField]
		private string id;
		[SerializeField]
		private string description;
		[SerializeField]
		private int baseGame = UNDEFINED;
		[SerializeField]
		private int tileHeight = 1;
		[SerializeField]
		private bool isRandomizable = true;
		[SerializeField]
		private int bonusGame = UNDEFINED;
		[SerializeField]
		private int poolSize = 15;

		public string Id => id;
		public string Description => description;
		/// <summary>
		/// Base game identification
		/// </summary>
		public int Value => baseGame;
		public int TileHeight => tileHeight;
		public bool HasValue => baseGame != UNDEFINED;
		public bool IsRandomizable => isRandomizable;
		/// <summary>
		/// Bonus game identification
		/// </summary>
		public int BonusValue => bonusGame;
		public int PoolSize => poolSize;
		
		public GameSymbolId(string id, string description, int baseGame, int bonusGame = UNDEFINED, int tileHeight = 1, bool isRandomizable = true, int poolSize = 15)
		{
			this.description = description;
			this.id = id;
			this.baseGame = baseGame;
			this.bonusGame = bonusGame;
			this.tileHeight = tileHeight;
			this.isRandomizable = isRandomizable;
			this.poolSize = poolSize;
		}
	};
}
