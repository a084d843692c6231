/*
 * Enumerations for a plot filling metagame: plot status, token award kinds and item kinds.
 */
namespace com.norvedor.videobingo.meta.plotFill
{
    public enum E_META_PLOT_STATUS
    {
        EMPTY,
        SOWN
    }

    /// <summary>
    /// Values are implicit, so EXTRA_ITEM is 0 here, unlike the dice board enum.
    /// </summary>
    public enum E_META_TOKEN_AWARD_TYPE
    {
        EXTRA_ITEM,
        BUCKET,
        LEVEL_COMPLETE
    }

    public enum E_META_ITEM_TYPE
    {
        ITEM1,
        ITEM2,
        ITEM3,
        ITEM4,
        ITEM5
    }
}
