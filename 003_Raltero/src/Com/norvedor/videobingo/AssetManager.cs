/*
 * Keeps name-keyed caches of sprites, prefabs, audio, fonts, messages and Spine skeleton data,
 * with getters that return null when a name is absent. LoadData parses a JSON listing of bundled
 * assets, which IsAssetOfType then searches by name and type. CacheAudioAssets reads a VBAudioList
 * component and adds its sound effect, vocal and ambient clips into one audio dictionary.
 * GetMessage fills a single brace placeholder in a cached message.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBBundledAssetInfo
    {
        public string name { get; set; }
        public string type { get; set; }
    }

    public class VBBundledAssetsInfoVO
    {
        public List<VBBundledAssetInfo> AssetsInfo { get; set; }
    }
	public class AssetManager
	{
        /// <summary>
        /// IsAssetOfType compares the listing's type string to these member names, so renaming a
        /// member changes which entries match.
        /// </summary>
        public enum ENUM_VB_ASSET_TYPE
        {
			Prefab,
			Sprite,
            Text            
        }

		public bool IsLoading { get; set;}
		private Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
		private Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		private Dictionary<string, AudioAsset> _audioClips = new Dictionary<string, AudioAsset>();
		private Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
        private Dictionary<string, string> _Messages = new Dictionary<string, string>();
        private Dictionary<string, SkeletonDataAsset> _spineAssets = new Dictionary<string, SkeletonDataAsset>();

        [Inject]
		private IContainerManager containerManager;

        GameObject go;

        VBBundledAssetsInfoVO vo;

        /// <summary>
        /// Replaces any earlier listing. IsAssetOfType reads vo, so it needs this call first.
        /// </summary>
        public void LoadData(string data)
        {
            vo = JsonConvert.DeserializeObject<VBBundledAssetsInfoVO>(data);
        }

        /// <summary>
        /// Names compare case-insensitively through ToLower, but types compare exactly. The name
        /// "Ball" matches "ball", but the type "prefab" does not match Prefab.
        /// </summary>
        bool IsAssetOfType(string fileName, ENUM_VB_ASSET_TYPE expectedFileType)
        {
            foreach (VBBundledAssetInfo fileInfo in vo.AssetsInfo)
            {
                if (fileInfo.name.ToLower() == fileName.ToLower() && fileInfo.type == expectedFileType.ToString())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// All three lists go into one dictionary. A key repeated within or across lists, such as
        /// an effect clipName equal to a vocal clip name, makes Add throw and stops caching. A
        /// second call with the same list throws on its first key. Null slots are logged and
        /// skipped.
        /// </summary>
        void CacheAudioFromList(VBAudioList audioList)
        {
            Debug.Log("VB CacheAudioFromList  : _AudioclipNames = " + audioList.sfxAudioAssets.Length + ",  _AudioNumbers = " + audioList.vocalAudioClips.Length);

            for (int audioClipIndex = 0; audioClipIndex < audioList.sfxAudioAssets.Length; audioClipIndex++)
            {
                if (audioList.sfxAudioAssets[audioClipIndex] != null)
                {
                    _audioClips.Add(audioList.sfxAudioAssets[audioClipIndex].clipName, audioList.sfxAudioAssets[audioClipIndex]);
                }
                else
                {
                    Debug.Log("VB CacheAudioFromList  : missing _audioClip at idx = " + audioClipIndex);
                }
            }

            for (int audioClipIndex = 0; audioClipIndex < audioList.vocalAudioClips.Length; audioClipIndex++)
            {
                if (audioList.vocalAudioClips[audioClipIndex] != null)
                {
                    // Vocal clips are wrapped in a new AudioAsset keyed by the clip's own name,
                    // with 1 as the second argument.
                    _audioClips.Add(audioList.vocalAudioClips[audioClipIndex].name, new AudioAsset(audioList.vocalAudioClips[audioClipIndex], 1));
                }
                else
                {
                    Debug.Log("VB CacheAudioFromList  : missing _AudioNumber clip at idx = " + audioClipIndex);
                }
            }

            for (int ambienceClipIndex = 0; ambienceClipIndex < audioList.ambientAudioAssets.Length; ambienceClipIndex++)
            {
                if (audioList.ambientAudioAssets[ambienceClipIndex] != null)
                {
                    _audioClips.Add(audioList.ambientAudioAssets[ambienceClipIndex].clipName, audioList.ambientAudioAssets[ambienceClipIndex]);
                }
                else
                {
                    Debug.Log("VB CacheAudioFromList  : missing Ambience _Audio clip at idx = " + ambienceClipIndex);
                }
            }
        }

        public void CacheAudioAssets(GameObject audioAssets)
        {          
            // The object must carry a VBAudioList, since CacheAudioFromList reads its arrays
            // directly.
            VBAudioList vbAudioList = audioAssets.GetComponent<VBAudioList>();
            CacheAudioFromList(vbAudioList);
        }
		/// <summary>
		/// A missing name returns null instead of throwing, and the other getters below do the
		/// same.
		/// </summary>
		public Sprite GetSpriteByName(string name)
		{
			if(_sprites.ContainsKey(name))
			{
				return _sprites[name];
			}
			else
			{
				return null;
			}
		}
		public GameObject GetPrefabByName(string name)
		{
			if(_prefabs.ContainsKey(name))
			{
				return _prefabs[name];
			}
			else
			{
				return null;
			}
		}

		public AudioAsset GetAudioAsset(string clipName)
		{
			if(_audioClips.ContainsKey(clipName))
			{
				return _audioClips[clipName];
			}
			else
			{
				return null;
			}
		}

		public Font GetFont(string fontName)
		{
			if(_fonts.ContainsKey(fontName))
			{
				return _fonts[fontName];
			}
			else
			{
				return null;
			}
		}

        public SkeletonDataAsset GetSpineDataAssetByName(string spineAnimName)
        {
            if (_spineAssets.ContainsKey(spineAnimName))
            {
                return _spineAssets[spineAnimName];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for an unknown key, and the raw text when substituteValue is null or empty.
        /// Otherwise the text before the first brace and after the last brace surround the value.
        /// "You won {n} coins" with "50" gives "You won 50 coins", and "a{x}b{y}c" gives "a50c".
        /// </summary>
        public string GetMessage(string messageKey, string substituteValue = null)
        {
            string message = _Messages.ContainsKey(messageKey) ? _Messages[messageKey] : null;

            if (message != null && !string.IsNullOrEmpty(substituteValue))
            {
                string[] splitStartValue = message.Split('{');
                string[] splitEndValue = message.Split('}');
                // A message with no opening brace or no closing brace is returned unchanged.
                if (splitStartValue.Length > 1 && splitEndValue.Length > 1)
                {
                    message = splitStartValue[0] + substituteValue + splitEndValue[splitEndValue.Length - 1];
                }
            }
            return message;
        }

        bool IsPrefabCached(string prefabName)
        {
            return _prefabs.ContainsKey(prefabName);
        }

        bool IsSpriteCached(string spriteName)
        {
            return _sprites.ContainsKey(spriteName);
        }

        bool IsSpineAssetCached(string spineAssetName)
        {
            return _spineAssets.ContainsKey(spineAssetName);
        }

        private bool IsLoaded(string bundleName)
        {
            return false;
        }
	}
}
