/*
 * Supplies asset, config and scene paths, file names, device suffixes, panel names and UI bit
 * flags for the game. UIConfigConsts builds bundle prefab paths, adding a cohort suffix when one
 * is given, and maps a device type to its suffix. UIConstants defines flags that combine into
 * masks of screen parts.
 */
namespace com.norvedor.videobingo
{
	public class UIConfigConsts
	{
		public static string GAME_PATH = "/Games/video_bingo/AssetsOnly/";
		public static string BUNDLE_PREFAB_PATH = "Assets/Games/video_bingo/AssetsOnly/Bundle_Resources/";
		public static string ASSET_MANIFEST_PATH = "Assets/Games/video_bingo/AssetsOnly/AssetManifestBundle.xml";

		public static string ART_ASSET_PREFAB = "ArtAssetPrefab";
		/// <summary>
		/// These are static fields, not consts, and each derived path is built once at type
		/// initialisation. Assigning BUNDLE_PREFAB_PATH later changes what the Get…PrefabPath
		/// methods build for a cohort, but not these stored paths.
		/// </summary>
		public static string ART_ASSET_PREFAB_PATH = BUNDLE_PREFAB_PATH + ART_ASSET_PREFAB + ".prefab";
		public static string AUDIO_ASSET_PREFAB = "AudioAssetPrefab";
		public static string AUDIO_ASSET_PREFAB_PATH = BUNDLE_PREFAB_PATH + AUDIO_ASSET_PREFAB + ".prefab";
		public static string FONT_ASSET_PREFAB = "FontAssetPrefab";
		public static string FONT_ASSET_PREFAB_PATH = BUNDLE_PREFAB_PATH + FONT_ASSET_PREFAB + ".prefab";

		/// <summary>
		/// Paths here come in two forms, starting with Assets/ or with /Games/; a new value should
		/// match the form of the path it replaces.
		/// </summary>
		public static string POPUPS_PATH = "Assets/Games/video_bingo/AssetsOnly/Bundle_Resources/Popups/";
		public static string UI_CONFIG_PATH = "/Games/video_bingo/AssetsOnly/Configs/UIConfig/";
		public static string CONFIG_PATH = "/Games/video_bingo/AssetsOnly/Configs/";
		public static string FTUE_CONFIG_PATH = "/Games/video_bingo/AssetsOnly/Configs/FTUE/";
		public static string COLLECTIONS_CONFIG_PATH = "/Games/video_bingo/AssetsOnly/Configs/MetaGame/MetaBingo/";
		public static string SCENE_PATH = "Assets/Games/video_bingo/AssetsOnly/Scenes/";
		public static string IMAGES_PATH = "Assets/Games/video_bingo/AssetsOnly/Images";
		
		public static string CONFIG_FILE_NAME = "UIConfig";
		public static string MANIFEST_INFO_FILE_NAME = "ManifestInfo";
		public static string MANIFEST_INFO_FILE_EXT = ".json";
		public static string COLLECTIONS_FILE_NAME = "Collections";
		public static string FTUE_FILE_NAME = "FTUE";
		public static string CONFIG_FILE_EXT = ".json";
		public static string FTUE_FILE_EXT = ".json";
		public static string TLC_FTUE_FILE_NAME = "TlcFTUE";
		public static string TLC_FTUE_FILE_EXT = ".json";

		/// <summary>
		/// GetKeyFor returns one of these three suffixes.
		/// </summary>
		public static string KEY_TABLET = "_Tablet";
		public static string KEY_PHONE = "_Phone";
		public static string KEY_WEBGL = "_WebGl";

		public static string TRANSFORM_DATA = "transformData";
		public static string TRANSFORM_KEY = "transform";
		public static string SKIN_DATA = "skinData";
		public static string SKIN_KEY = "skin";
        
		public static string TAG_GAME = "Game";
		public static string TAG_MAIN_GAME = "Panel - MainGame";
		public static string TAG_META_GAME = "Panel - MetaGame";
		public static string TAG_WAGER_SCREEN = "Panel - WagerScreen";
		public static string TAG_COMMON_HUD = "Panel - CommonHUD";
		public static string TAG_POPUPS = "Panel - DISkinnableObjects";

		/// <summary>
		/// Reference resolution of 960 by 640, a 3:2 aspect ratio.
		/// </summary>
		public static float REF_WIDTH = 960;
		public static float REF_HEIGHT = 640;

		/// <summary>
		/// A null or empty cohort gives the stored default path; cohort "b" gives
		/// Assets/Games/video_bingo/AssetsOnly/Bundle_Resources/ArtAssetPrefab_b.prefab.
		/// </summary>
		public static string GetArtAssetPrefabPath(string cohort)
		{
			if (string.IsNullOrEmpty(cohort)) { return ART_ASSET_PREFAB_PATH; }
			return BUNDLE_PREFAB_PATH + ART_ASSET_PREFAB + "_" + cohort + ".prefab";
		}

		public static string GetAudioAssetPrefabPath(string cohort)
		{
			if (string.IsNullOrEmpty(cohort)) { return AUDIO_ASSET_PREFAB_PATH; }
			return BUNDLE_PREFAB_PATH + AUDIO_ASSET_PREFAB + "_" + cohort + ".prefab";
		}

		public static string GetFontAssetPrefabPath(string cohort)
		{
			if (string.IsNullOrEmpty(cohort)) { return FONT_ASSET_PREFAB_PATH; }
			return BUNDLE_PREFAB_PATH + FONT_ASSET_PREFAB + "_" + cohort + ".prefab";
		}

		/// <summary>
		/// Tablet maps to _Tablet; any value other than Phone, Tablet and WEBGL throws a
		/// UnityException that names it.
		/// </summary>
		public static string GetKeyFor(ConfigModel.ENUM_DEVICE_TYPE deviceType)
		{
			switch(deviceType)
			{
				case ConfigModel.ENUM_DEVICE_TYPE.Phone: 
					return KEY_PHONE; 
				case ConfigModel.ENUM_DEVICE_TYPE.Tablet: 		
					return KEY_TABLET;
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return KEY_WEBGL;
			}

			throw new UnityEngine.UnityException("[ Key missing for device type ] - " + deviceType.ToString());
		}
	}

	public class UIConstants
	{
		public static int WAGER_SCREEN_BOOSTS_SELECTION_PANEL = 1;
		public static int WAGER_SCREEN_PAYTABLE_PANEL = 2;
		public static int WAGER_SCREEN_BET_PER_CARD_PANEL = 4;
		public static int WAGER_SCREEN_PLAY_BINGO = 8;
		public static int WAGER_SCREEN_CARDS_SELECTION_PANEL = 16;
		public static int WAGER_SCREEN_META_GAME_BUTTON = 32;
		public static int WAGER_SCREEN_HELP_BUTTON = 48;
		/// <summary>
		/// 63 is 1+2+4+8+16+32, the OR of the single-bit wager flags above, so an AND with it
		/// matches any of them.
		/// </summary>
		public static int WAGER_SCREEN = 63;

		public static int MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN = 64;
		public static int MAIN_GAME_BALL_SPEED_PANEL = 128;
		public static int MAIN_GAME_EXTRA_BALLS_POWERUP_PANEL = 256;
		public static int MAIN_GAME_EAGLE_POWERUP_PANEL = 512;
		public static int MAIN_GAME_ROCKET_POWERUP_PANEL = 1024;
		public static int MAIN_GAME_META_GAME_BTN = 2048;	
		public static int MAIN_GAME_NUMBER_BOARD_BTN = 4096;
		public static int MAIN_GAME_GAME_END_PANEL = 8192;
		public static int MAIN_GAME_HELP_BUTTON = 16384;
		/// <summary>
		/// 32767 is 2^15 − 1, so it sets every bit from 1 through 16384, the wager-screen bits
		/// included.
		/// </summary>
		public static int MAIN_GAME = 32767;

		/// <summary>
		/// 32768 lies outside the MAIN_GAME mask, so an AND with MAIN_GAME never matches it.
		/// </summary>
		public static int MAIN_GAME_RESULTS_BOOSTS_PANEL = 32768;
	}
}
