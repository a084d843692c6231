using UnityEngine;
using System;

namespace com.norvedor.videobingo
{
	/// <summary>
	/// Pairs a daub sprite type with its sprite for inspector setup.
	/// </summary>
	[Serializable]
	public class DaubSpriteMap
	{
		/// <summary>
		/// Type of the daub sprite.
		/// </summary>
		public ENUM_DAUB_SPRITE_TYPE Type;

		/// <summary>
		/// Daub image sprite.
		/// </summary>
		public Sprite Image;
	}
}
