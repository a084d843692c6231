/*
 * Holds inspector arrays of audio, plus the string names that code passes to
 * AssetManager.GetAudioAsset, as VBAudioController does with THEME_MUSIC. The called-number vocals
 * are not named here: VBAudioController builds those names at runtime from VO_, the letter and the
 * number. AudioAsset is the serialized record a lookup returns, pairing a clip with its play
 * volume and a ducking flag.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class VBAudioList : MonoBehaviour 
    {
        /// <summary>
        /// These arrays are filled in the Unity inspector; the class only declares them.
        /// </summary>
        public AudioClip[] vocalAudioClips;
        public AudioAsset[] sfxAudioAssets;
        public AudioAsset[] ambientAudioAssets;

        /// <summary>
        /// Lookups receive the string value, not the constant name, so a renamed clip needs its
        /// value changed here; several values differ from their constant names.
        /// </summary>
        public const string AMBIANCE = "ambiance";
        public const string BALL_HOPPER_COUNT = "BallHopperCount";
        public const string CARD_DEAL = "CardDeal";
        public const string CARD_FLIP = "CardFlip";
        public const string CLICK = "Click";
        public const string CLICK2 = "Click2";
        /// <summary>
        /// The value is spelled differently from the constant name, and code and assets see only
        /// the value.
        /// </summary>
        public const string DAUB_BAD = "DabBad";
        public const string DAUB_GOOD = "DabGood";
        public const string EXTRA_BALLS = "ExtraBalls";
        public const string FANFARE = "Fanfare";
        public const string FIREWORKLAUNCH = "FireworkLaunch";
        public const string SFX_GOLDCARD_BETELIGIBLE = "SFX_GoldCard_BetEligible";
        public const string SFX_GOLDCARD_BETINELIGIBLE = "SFX_GoldCard_BetIneligible";
        public const string SFX_GOLDCARD_FANFARE = "SFX_GoldCard_Fanfare";
        public const string SFX_GOLDCARD_FLIP = "SFX_GoldCard_Flip";
        public const string LETS_PLAY_AGAIN = "LetsPlayAgain";
        public const string MEGA_WIN = "MegaWin";
        public const string SFX_DECREASEBET = "SFX_DecreaseBet";
        public const string SFX_INCREASEBET = "SFX_IncreaseBet";
        public const string SFX_JACKPOT = "SFX_Jackpot";
        public const string SFX_PROGRESSIVE_BET_REACHED = "SFX_ProgressiveBetReached";
        public const string SFX_PRIZEBALL = "SFX_PrizeBall";
        public const string TOKEN_COLLECTION = "TokenCollection";
        public const string TOKEN_COLLECTION_SMALL = "TokenCollectionSmall";
        public const string TRIPLE_BLOOP = "TripleBloop";
        public const string BINGO = "Bingo";
        public const string BONUS_BALL = "BonusBall";
        public const string BONUS_BINGO = "BonusBingo";
        public const string DOUBLE_BINGO = "DoubleBingo";
        public const string LETS_PLAY_BINGO = "LetsPlayBingo";
        public const string MEGA_BINGO = "MegaBingo";
        public const string TRIPLE_BINGO = "TripleBingo";
        public const string WILD_BALL = "WildBall";
        public const string PUZZLE_PIECE_ADDED = "PuzzlePieceAdded";
        /// <summary>
        /// Value and constant name differ in word order, as with DAUB_COLLECTIBLE_REACHED below.
        /// </summary>
        public const string DAUB_COLLECTIBLE = "SFX_CollectibleDaub";
        public const string DAUB_COLLECTIBLE_REACHED = "SFX_CollectibleDaub_Reached";
        /// <summary>
        /// PlayAmbientMusic looks this name up and uses its volume for the music source.
        /// </summary>
        public const string THEME_MUSIC = "ThemeMusic";
        public const string SFX_ROCKET = "SFX_Rocket";
        public const string SFX_WILDBALL = "SFX_WildBall";
        /// <summary>
        /// Listed among the effect names even though its value starts with MUSIC_. Which source
        /// plays it depends on the caller, since PlaySound and PlayAmbientMusic look names up the
        /// same way.
        /// </summary>
        public const string MUSIC_COLLECTION_COMPLETION_FANFARE = "MUSIC_Collection_Completion_Fanfare";
        public const string SFX_META_BINGO = "SFX_MetaBingo";
        public const string SFX_ZANG_BOW = "SFX_Zang_Bow";
        /// <summary>
        /// The value does not follow the constant's name; keep the value when renaming the
        /// constant.
        /// </summary>
        public const string TLC_PUMPKIN_DROP = "SFX_ZombieKill";
        public const string TLC_OPEN_CLOSE = "SFX_TlcOpenClose";
        public const string TLC_KILL_STREAK = "SFX_KillStreak";
        public const string TLC_ZOMBIE_BLINK = "SFX_ZombieBlink";
        public const string TLC_ZOMBIE_TRAP = "SFX_ZombieTrap";
        /// <summary>
        /// The value leaves out the TLC part of the constant name.
        /// </summary>
        public const string SFX_TLC_COIN_REWARD = "SFX_Coin_Reward";
        public const string HIDDEN_OBJECT_LOCATION_UNLOCKED = "SFX_LocationUnlocked";
        public const string TLC_PATHFINDER_LEVEL_COMPLETE = "SFX_PF_LevelComplete";
        public const string HIDDEN_OBJECT_FOUND = "SFX_HiddenObjectFound";
        public const string DECORATIVE_SELECTED = "SFX_DecorativeSelected";
        public const string TLC_SAGA_NODE_COMPLETE = "SFX_Saga_NodeComplete";
        public const string TLC_SAGA_SUBNODE_COMPLETE = "SFX_Saga_Subnode_Complete";
        public const string TLC_SAGA_NODE_UNLOCKED = "SFX_Saga_Node_Unlocked";
        public const string TLC_SAGA_SUBNODE_UNLOCKED = "SFX_Saga_Subnode_Unlocked";
        public const string TLC_SAGA_CHOPPER_ANIMATION = "SFX_Saga_Helicopter_Take_Off";
        public const string TLC_SAGA_MAP_PANNING = "SFX_Saga_Map_Panning";
        public const string TLC_SAGA_NPC_MOVE = "SFX_Saga_NPC_Move";
        public const string TLC_SAGA_SUBNODE_COUNT = "SFX_Saga_Subnode_Count";
        public const string TLC_SAGA_GIFT_DROP = "SFX_Gift_Drop";
        public const string TLC_CAMERA_CLICK = "SFX_Camera_Click";
        public const string TLC_LEVEL_COMPLETE = "SFX_Level_Complete";
        public const string TLC_TILEPUZZLE_SELECT_TILE = "SFX_Puzzle_SelectTile";
        public const string TLC_TILEPUZZLE_SWAP_TILE = "SFX_Puzzle_SwapTile";
        public const string TLC_TILEPUZZLE_PUZZLE_COMPLETE = "SFX_Puzzle_Complete";
        public const string TLC_TILEPUZZLE_MAP_OPEN_CLOSE = "SFX_ProgressionOpenClose";
        public const string TLC_TILEPUZZLE_NODE_COMPLETE = "SFX_Node_Complete";
        public const string TLC_TILEPUZZLE_NODE_APPEAR = "SFX_Node_Appear";
        public const string TLC_MYSTERY_ITEM_FOUND = "SFX_Mystery_ItemFound";
        public const string TLC_MYSTERY_TEXT_BOX = "SFX_Mystery_Text_Box";
        public const string TLC_MYSTERY_TEXT_BOX_NEW_TEXT = "SFX_Mystery_Text_Box_New_Text";
        /// <summary>
        /// Values in this group do not repeat the DICE part of their constant names.
        /// </summary>
        public const string TLC_DICE_SINGLE_CANDY_COLLECTED = "SFX_Single_Candy_Found";
        public const string TLC_DICE_MULTIPLE_CANDY_COLLECTED = "SFX_Multiple_Candy_Found";
        public const string TLC_DICE_COINS_FOUND = "SFX_Coins_Found";
        public const string TLC_DICE_BUCKET_FULL = "SFX_A_Bucket_Full";
        public const string TLC_DICE_EXTRA_ITEM = "SFX_Extra_Item";
        public const string TLC_DICE_ROLL = "SFX_Dice_Roll";
        public const string TLC_DICE_BOUNCE = "SFX_Dice_Bounce";
        public const string TLC_NPC_DICE_WALKING = "SFX_Walking";
        public const string TLC_PLOTFILL_SEED_SOWN = "SFX_Seed_Sown";
        public const string TLC_PLOTFILL_SEED_REWARD = "SFX_Seed_Coin_Reward";
        public const string TLC_PLOTFILL_ANIM_WATER = "SFX_AddWater_Animation";
        public const string TLC_PLOTFILL_ANIM_GROW = "SFX_CropGrow_Animation";
        public const string TLC_PLOTFILL_CROP_BASKET = "SFX_CropAddBasket";
        public const string TLC_PLOTFILL_ADD_BASKET = "SFX_CropBasket_Add";
        public const string TLC_PLOTFILL_BASKET_FULL = "SFX_Basket_Full";
        public const string TLC_PLOTFILL_BASKET_REWARD = "SFX_Basket_Coin_Reward";
        public const string TLC_RACE_NPC_RUN = "SFX_NPC_Run";
        public const string TLC_RACE_COLLECTIBLE_FLY_UP = "SFX_Collectible_Fly_Up";
        public const string TLC_RACE_COLLECTIBLE_FLY_DOWN = "SFX_Collectible_Fly_Down";
        public const string TLC_RACE_DRINKS_FED_ANIM = "SFX_Drinks_Fed";
        public const string TLC_RACE_PODIUM_UPDATE = "SFX_Podium_Update";
        public const string TLC_RACE_BET_WON = "SFX_Bet_Won";
        public const string TLC_RACE_BAG_APPEAR = "SFX_Bag_Appear";
    }

    /// <summary>
    /// Serializable so arrays of it can be edited in the inspector, with clip, volume and ducking
    /// set per entry.
    /// </summary>
    [System.Serializable]
    public class AudioAsset
    {
        /// <summary>
        /// The constructor does not set it, so assets built in code leave it null.
        /// </summary>
        public string clipName;
        public AudioClip clip;
        /// <summary>
        /// VBAudioController plays the clip at this volume. When another clip is ducking, the
        /// source starts at min_Sfx_Volume instead and this value is kept for the restore.
        /// </summary>
        public float volume;
        /// <summary>
        /// When true, VBAudioController lowers every other effect source and the music for the
        /// clip's length, and plays this one at its own volume.
        /// </summary>
        [Tooltip("lower other audio source volume")]
        public bool ducking;

        /// <summary>
        /// Sets only clip and volume. Ducking stays false, so assets built this way never lower
        /// other sounds.
        /// </summary>
        public AudioAsset(AudioClip audioClip, float volume)
        {
            this.clip = audioClip;
            this.volume = volume;
        }
    }
}
