/*
 * Holds compile-time values for the plot-fill metagame: durations and intervals, the FTUE screen
 * count, prefab names, award text formats and a basket sizing divisor.
 */
namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillConstants
    {
        public const float LOADINGSCREEN_DURATION = 0.5f;

        public const int NUM_OF_FTUE_SCREENS = 3;

        /// <summary>
        /// GetPrefabByName looks prefabs up by GameObject name, so these strings only resolve if
        /// prefabs with exactly these names are in the reference list.
        /// </summary>
        public const string PREFAB_ITEM_AWARD = "PfItemAward";
        public const string PREFAB_EXTRA_ITEM_AWARD = "PfExtraAward";
        public const string PREFAB_BUCKET_AWARD = "PfBucketAward";
        /// <summary>
        /// Each format has one {0} placeholder, meant to be filled by a string.Format-style call.
        /// </summary>
        public const string EXTRA_AWARD_TEXT = "{0} for Extra Crop";
        public const string BUCKET_AWARD_TEXT = "{0} for Basket full";

        public const float BASKET_NATIVE_SIZE_DIVISIBLE_NUMBER = 2.5f;

        public const float ANIM_DURATION = 1f;
        public const float REWARD_ANIM_DURATION = 2f;
        public const float PLOT_FARM_ANIM_START_INTERVAL = 3f;
        public const float PLOT_OBJECT_ANIM_FLY_INTERVAL = 1.5f;
    }
}
