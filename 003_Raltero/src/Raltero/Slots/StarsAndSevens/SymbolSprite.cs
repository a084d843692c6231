/*
 * Serializable key-to-sprite pair, used to map symbol ids to sprites.
 */
namespace Raltero.Slots.StarsAndSevens
{
	using System;
	using UnityEngine;


	[Serializable]
	public class SymbolSprite
	{
		public string key;
		public Sprite sprite;
	}
}
