/*
 * ScriptableObject asset that holds integer keys paired with sprites; nothing here enforces unique
 * keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
	[System.Serializable]
	public class Mapping
	{
		public int Key;
		public Sprite Sprite;
	}

	public class MetagameSpriteMapping : ScriptableObject
	{
		public List<Mapping> SpriteMap;
	}
}
