/*
 * Holds the prefabs, popup objects and sprites set in the inspector for one scene, and hands them
 * out through lookup and getter methods. The popup and daub lookups scan their lists in order. On
 * destroy the lists are cleared and the prefab and sprite fields are set to null, so the list
 * lookups throw if they are called after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
public class AssetReference : VBSceneMonoBehaviour
	{
		[Header("Common prefab references")]
		public GameObject coinPrefab;
		public GameObject floatTextPrefab;

		[Header("FTUE popups' references")]
		public List<GameObject> popups;

		[Header("On-Card image references")]
		public Sprite PuzzlePieceCollectible;
		public Sprite TLCDaubCollectible;
		public Sprite TLCSpecialCell;
		public List<DaubSpriteMap> DaubImages;
		public List<Sprite> PathFinderCollectibles;


		/// <summary>
		/// Clears each list before dropping the reference to it, then sets the single sprite and
		/// prefab fields to null.
		/// </summary>
		private void OnDestroy()
		{
			DaubImages.Clear();
			DaubImages = null;

			PuzzlePieceCollectible = null;
			TLCDaubCollectible = null;
			TLCSpecialCell = null;

			coinPrefab = null;
			floatTextPrefab = null;

			popups.Clear();
			popups = null;
		}

		/// <summary>
		/// Returns the first popup whose GameObject name matches exactly (string == is an ordinal,
		/// case-sensitive compare). Returns null when none matches, and throws if popups is null.
		/// </summary>
		public GameObject GetPopupByName(string name) {
			foreach(var popup in popups) {
				if(popup.name == name) {
					return popup;
				}
			}

			return null;
		}

		/// <summary>
		/// Scans the list twice, once to test and once to fetch. The first entry with the given
		/// type wins, and null comes back when no entry has that type.
		/// </summary>
		public Sprite GetDaubImageByName(ENUM_DAUB_SPRITE_TYPE type)
		{
			if (DaubImages.Exists(x => x.Type == type))
				return DaubImages.Find(x => x.Type == type).Image;

			return null;
		}

		public Sprite GetJigsawPuzzleCollectible()
		{
			return PuzzlePieceCollectible;
		}

		public List<Sprite> GetPathFinderCollectibles()
		{
			return PathFinderCollectibles;
		}

		public Sprite GetTLCCollectible()
		{
			return TLCDaubCollectible;
		}

		public Sprite GetSpecialCell()
		{
			return TLCSpecialCell;
		}
	}
}
