/*
 * Name-keyed lookup of sprites and materials: each Init builds a fresh dictionary from a list, and
 * the getters return an asset by its exact name, logging and then throwing a LogException for an
 * unknown name.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
	public class MetagameCollectionAssets
    {
		private Dictionary<string,Sprite> _spriteMap;
		private Dictionary<string,Material> _matMap;	

		/// <summary>
		/// Dictionary.Add throws if two sprites share a name; calling Init again replaces the whole
		/// map.
		/// </summary>
		public void Init(List<Sprite> sprites)
		{
			_spriteMap = new Dictionary<string,Sprite>();
			foreach (var sprite in sprites) 
			{
				_spriteMap.Add (sprite.name, sprite);
			}
		}

		public void Init(List<Material> materials)
		{
			_matMap = new Dictionary<string,Material>();
			foreach (var material in materials) 
			{
				_matMap.Add (material.name, material);
			}
		}

		/// <summary>
		/// Init(List&lt;Sprite&gt;) must run first, since the map is only created there.
		/// </summary>
		public Sprite GetSpriteByName(string spr)
		{
			if(_spriteMap.ContainsKey(spr))
			{
				return _spriteMap[spr];
			}
			else
			{
				LogException ex = new LogException(string.Format("[MetagameCollectionAssets]: Sprite with id {0} could not be found", spr));
				VBLog.LogHandledException(ex);
				throw ex;
			}
				
		}

		public Material GetMaterialByName(string mat)
		{
			if(_matMap.ContainsKey(mat))
			{
				return _matMap[mat];
			}
			else
			{
				LogException ex = new LogException(string.Format("[MetagameCollectionAssets]: Material with id {0} could not be found", mat));
				VBLog.LogHandledException(ex);
				throw ex;
			}
		}
    }
}
