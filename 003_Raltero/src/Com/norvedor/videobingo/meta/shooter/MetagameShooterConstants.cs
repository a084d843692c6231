/*
 * Gathers fixed tuning values, display strings and prefab names for the shooter metagame as static
 * members. KILL_STREAK_FANFARE is a static field; every other member is a compile-time constant.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.shooter
{
    public class MetagameShooterConstants 
    {
        /// <summary>
        /// Maps a kill count to its popup text; each text keeps a {0} slot, so it must be formatted
        /// with one argument, such as the token award.
        /// </summary>
        public static Dictionary<int, string> KILL_STREAK_FANFARE = new Dictionary<int, string> {
            { 3, "Triple Hoop!\n+{0} Tokens" },
            { 5, "Prime Hoop!\n+{0} Tokens" },
            { 7, "Lucky Hoop!\n+{0} Tokens" }
        };

        public const string METAGAME_NAME = "zombie_game";

        /// <summary>
        /// Unity layer indices run from 0 to 31, so this value must stay in that range.
        /// </summary>
        public const int ZOMBIE_COLLIDER_LAYER = 24;

        // Blink zombie actions
        public const float BLINK_ZOMBIE_TWEEN_TIME = 0.7f;
        /// <summary>
        /// Each MIN and MAX pair below bounds one timing; keep MIN at or below MAX.
        /// </summary>
        public const float BLINK_ZOMBIE_STAY_TIME_MIN = 1f;
        public const float BLINK_ZOMBIE_STAY_TIME_MAX = 2f;
        public const float BLINK_ZOMBIE_HIDE_TIME_MIN = 1f;
        public const float BLINK_ZOMBIE_HIDE_TIME_MAX = 2f;

        // Trap Zombie actions
        public const float TRAP_ZOMBIE_HIDE_TIME_MIN = 3f;
        public const float TRAP_ZOMBIE_HIDE_TIME_MAX = 4f;

        public const string PREFAB_PUMPKIN = "PfPumpkin";
        public const string PREFAB_PUMPKIN_BLAST = "PfPumpkinBlast";
        
        // Pumpkin blast artifacts
        public const float PUMPKIN_BLAST_ANIM_DURATION = 0.5f;
        public const string PUMPKIN_BLAST_ANIM_NAME = "Blast";
        public const float PUMPKIN_MOVE_DURATION = 0.3f;

        public const string PUMPKIN_MISS_TEXT = "Miss";
        public const float PUMPKIN_MISS_POSITION_Y = -1.3f;

        public const string OUT_OF_AMMO_TEXT = "Shucks - no more eggs!";

        public const string PREFAB_NOTIFY_TEXT = "PfTextPopup";
        public const string PREFAB_SQUASH_TEXT = "PfSquashTextPopup";
        public const string PREFAB_HIT_TEXT = "PfHitFloatText";
        
        public const float REWARD_DELAY_AFTER_ZOMBIE_KILL = 0.3f;

        public const string WAVE_COMPLETE_TEXT = "Easter Eggs Filled!";
        public const float WAVE_COMPLETE_POS_Y = 40f;

        public const string METAGAME_COMPLETE_TEXT = "You’ve filled all the Baskets!";

        public const float ZOMBIE_SPEED_MULTIPLIER = 0.5f;

        public const float COLLECTIBLE_DROP_OFFSET = 30;
        /// <summary>
        /// OnClickPlayAnimCommand sends this value in place of a zombie's award points when the
        /// shot does not kill, so no real award may equal it.
        /// </summary>
        public const int DAMAGE_HIT = -999;
    }
}
