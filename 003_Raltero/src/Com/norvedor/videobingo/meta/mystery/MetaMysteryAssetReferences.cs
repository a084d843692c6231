/*
 * Turns the inspector-assigned sprite mappings and prefab list into lookup dictionaries in Init,
 * and loads dialog lines from a config ScriptableObject into one shared list. Init must run before
 * any getter, because the getters read the dictionaries Init builds. A missing key is logged
 * through VBLog and then thrown as the same LogException. The two Load methods clear and refill
 * metaGameDialogData, so callers see only the most recent load.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery{
	/// <summary>
	/// Pairs a room and item id with the dialog list loaded for them. The list is stored by
	/// reference, not copied.
	/// </summary>
	public class RoomData
	{
		public int roomId;
		public int itemId;
		public List<MetaGameDialogInfo> dialogData;

		public RoomData (int roomId, int itemId,List<MetaGameDialogInfo> dialogData)
		{
			this.roomId = roomId;
			this.itemId = itemId;
			this.dialogData = dialogData;
		}

	}

	/// <summary>
	/// Exposed to the game as MysteryGameView.AssetList and shared through MetaMysteryAssets.
	/// </summary>
	public class MetaMysteryAssetReferences : MonoBehaviour
	{
		public Sprite CollectibleSprite;

		public GameObject RoomPrefab;

		public List<GameObject> Prefabs;

		public MetaMysterySpriteMapping SpriteMapping;

		public MetaGameMysteryDialogConfigScriptableObject dialogConfigScriptableObject;


		public List<MetaGameDialogInfo> metaGameDialogData;

		private RoomData roomData;
		private Dictionary<string, GameObject> _prefabMap;
		private Dictionary<int, Sprite> _characterSpriteMap;
		private Dictionary<int, Sprite> _roomBGSpriteMap;
		private Dictionary<int, Sprite> _FTUEspriteMap;
		private Dictionary<int, Dictionary<int,Sprite>> _roomObjectsSpriteMap;

		[HideInInspector]
		public bool canShowEnlargeItem;

		/// <summary>
		/// Dictionary.Add throws on duplicate keys, so duplicate names or ids in the inspector
		/// lists stop Init partway through. Null prefab entries are skipped. Prefabs are keyed by
		/// their GameObject name. Replacing metaGameDialogData discards any inspector contents, so
		/// the list starts empty until a Load call.
		/// </summary>
		public void Init()
		{
			_prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);
			foreach (GameObject go in Prefabs)
			{
				if (go != null)
				{
					_prefabMap.Add(go.name, go);
				}
			}

			_characterSpriteMap = new Dictionary<int, Sprite>(SpriteMapping.CharacterMap.Count);
			foreach (var mapUnit in SpriteMapping.CharacterMap)
			{
				_characterSpriteMap.Add(mapUnit.CharId, mapUnit.CharSprite);
			}

			_roomBGSpriteMap = new Dictionary<int, Sprite>(SpriteMapping.RoomItemsMap.Count);
			foreach (var mapUnit in SpriteMapping.RoomItemsMap)
			{
				_roomBGSpriteMap.Add(mapUnit.RoomId, mapUnit.RoomBGSprite);
			}

			_FTUEspriteMap = new Dictionary<int, Sprite>(SpriteMapping.FTUESpriteMap.Count);
			foreach (var mapUnit in SpriteMapping.FTUESpriteMap)
			{
				_FTUEspriteMap.Add(mapUnit.FTUEId, mapUnit.FTUESprite);
			}
			
			// Builds a second-level map for each room, keyed by room id and then by object key,
			// using the same RoomItemsMap entries that supply the background sprites.
			_roomObjectsSpriteMap = new Dictionary<int , Dictionary<int,Sprite>>(SpriteMapping.RoomItemsMap.Count);
			foreach(RoomMap roomMap in SpriteMapping.RoomItemsMap)
			{
				_roomObjectsSpriteMap.Add(roomMap.RoomId,new Dictionary<int, Sprite>(roomMap.RoomSprites.Count));
				foreach (var mapUnit in roomMap.RoomSprites)
				{
					_roomObjectsSpriteMap[roomMap.RoomId].Add(mapUnit.Key,mapUnit.Sprite);
				}
				
			}


			metaGameDialogData = new List<MetaGameDialogInfo>();
		
		}

		public GameObject GetPrefabByName(string prefabName)
		{
			if (_prefabMap.ContainsKey(prefabName))
			{
				return _prefabMap[prefabName];
			}

			var error = new LogException(string.Format("[MetaMysteryAssetReferences]: Prefab with id {0} could not be found", prefabName));
			VBLog.LogHandledException(error);
			throw error;
		}

		/// <summary>
		/// Searches CharacterMap directly rather than a dictionary, and returns an empty string
		/// when the id is absent instead of throwing.
		/// </summary>
		public string GetCharacterNameById(int charId)
		{
			
			var character = SpriteMapping.CharacterMap.Find(z => z.CharId == charId);
			if(character != null)
			return character.CharName;
			return "";
		}

		public Sprite GetCharacterSpriteById(int charId)
		{
			if (_characterSpriteMap.ContainsKey(charId))
			{
				return _characterSpriteMap[charId];
			}

			var error = new LogException(string.Format("[MetaMysteryAssetReferences]: Character Sprite with id {0} could not be found", charId));
			VBLog.LogHandledException(error);
			throw error;
		}


		public Sprite GetRoomBGSprite(int roomId)
		{
			if (_roomBGSpriteMap.ContainsKey(roomId))
			{
				return _roomBGSpriteMap[roomId];
			}

			var error = new LogException(string.Format("[MetaMysteryAssetReferences]: Room BG Sprite for room {0} could not be found", roomId));
			VBLog.LogHandledException(error);
			throw error;
		}

		public Sprite GetFTUESprite(int ftueId)
		{
			if (_FTUEspriteMap.ContainsKey(ftueId))
			{
				return _FTUEspriteMap[ftueId];
			}

			var error = new LogException(string.Format("[MetaMysteryAssetReferences]: FTUE Sprite of id {0} could not be found", ftueId));
			VBLog.LogHandledException(error);
			throw error;
		}

		/// <summary>
		/// Both levels must match. A known room with an unknown object id throws just like an
		/// unknown room.
		/// </summary>
		public Sprite GetRoomObjectById(int roomId, int objectId)
		{
			if (_roomObjectsSpriteMap.ContainsKey(roomId) && _roomObjectsSpriteMap[roomId].ContainsKey(objectId))
			{
				return _roomObjectsSpriteMap[roomId][objectId];
			}

			var error = new LogException(string.Format("[MetaMysteryAssetReferences]: Room Object Sprite with id {0} for room {1} could not be found", objectId, roomId));
			VBLog.LogHandledException(error);
			throw error;
		}

		/// <summary>
		/// The list is cleared first. Every config entry whose levelId matches is appended in
		/// order, so two entries for one level are concatenated. Ftue ignores levelId and reads
		/// only the first FTUE entry. Any other dialog type leaves the list empty.
		/// </summary>
		public void LoadMetaGameDialogDataByLevelID(int levelId, MetaGameDialogVO.DialogType dialogType)
		{
			metaGameDialogData.Clear();
			switch (dialogType)
			{
				case MetaGameDialogVO.DialogType.Intro:
					for (int i = 0; i < dialogConfigScriptableObject.MetaScreenIntroOutroData.Count; i++)
					{
						if (dialogConfigScriptableObject.MetaScreenIntroOutroData[i].levelId == levelId)
						{
							foreach (var item in dialogConfigScriptableObject.MetaScreenIntroOutroData[i].introData.introDialogInfo)
							{
								metaGameDialogData.Add(item);
							}
						}
					}
					break;

				case MetaGameDialogVO.DialogType.Outro:
					for (int i = 0; i < dialogConfigScriptableObject.MetaScreenIntroOutroData.Count; i++)
					{
						if (dialogConfigScriptableObject.MetaScreenIntroOutroData[i].levelId == levelId)
						{
							foreach (var item in dialogConfigScriptableObject.MetaScreenIntroOutroData[i].outroData.outroDialogInfo)
							{
								metaGameDialogData.Add(item);
							}
						}
					}
					break;

				case MetaGameDialogVO.DialogType.Ftue:
					if (dialogConfigScriptableObject.MetaGameFTUEData.Count > 0)
					{
						foreach (var item in dialogConfigScriptableObject.MetaGameFTUEData[0].ftueData)
						{
							metaGameDialogData.Add(item);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Appends the dialog for every item entry matching both ids. canShowEnlargeItem takes the
		/// value of the last match and keeps its previous value when nothing matches. RoomData
		/// shares the same list object, so a later load also changes the dialog that this RoomData
		/// sees.
		/// </summary>
		public void LoadRoomDataByRoomIDLevelID(int roomId, int itemId)
		{
			metaGameDialogData.Clear();
			for (int i = 0; i < dialogConfigScriptableObject.MetaGameRoomData.Count; i++)
			{
				if (dialogConfigScriptableObject.MetaGameRoomData[i].roomId == roomId)
				{
					for (int k = 0; k < dialogConfigScriptableObject.MetaGameRoomData[i].roomData.Count; k++)
					{
						if (dialogConfigScriptableObject.MetaGameRoomData[i].roomData[k].ItemId == itemId)
						{
							canShowEnlargeItem = dialogConfigScriptableObject.MetaGameRoomData[i].roomData[k].canShowEnlargeItem;
							foreach (var item in dialogConfigScriptableObject.MetaGameRoomData[i].roomData[k].roomDialogInfo)
							{
								metaGameDialogData.Add(item);
							}
						}

					}
				}
			}
			roomData = new RoomData(roomId,itemId,metaGameDialogData);
		}

		public List<MetaGameDialogInfo> GetMetaGameDialogDataList()
		{
			return metaGameDialogData;
		}

		/// <summary>
		/// An index outside the loaded list throws ArgumentOutOfRangeException.
		/// </summary>
		public MetaGameDialogInfo GetMetaGameDialogDataByIndex(int count)
		{
			return metaGameDialogData[count];
		}

		/// <summary>
		/// These two getters depend on LoadRoomDataByRoomIDLevelID having run at least once, since
		/// roomData is only assigned there.
		/// </summary>
		public int GetItemId()
		{
			return roomData.itemId;
		}

		public int GetRoomId()
		{
			return roomData.roomId;
		}

		/// <summary>
		/// Clears the maps without null checks, so it relies on Init having run. It then asks Unity
		/// to unload assets that are no longer referenced.
		/// </summary>
		void OnDestroy()
        {
			RoomPrefab = null;
            Prefabs.Clear();
			Prefabs = null;
			_characterSpriteMap.Clear();
			_characterSpriteMap = null;
			_roomBGSpriteMap.Clear();
			_roomBGSpriteMap = null;
            _FTUEspriteMap.Clear();
			_FTUEspriteMap = null;
			_roomObjectsSpriteMap.Clear();
			_roomObjectsSpriteMap= null;

            Resources.UnloadUnusedAssets();
            
        }
		
	}
}
