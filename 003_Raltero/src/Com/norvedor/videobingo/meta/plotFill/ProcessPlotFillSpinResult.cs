/*
 * Declares fourteen signal types for the plot-fill metagame, each an empty subclass of the
 * project's Signal, so every event gets its own type. The generic ones carry a payload: a reward
 * VO, an int, an item type or a bool.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class ProcessPlotFillSpinResult : Signal
    {
    }

    public class OnLoadNewLevelSignal : Signal
    {
    }

    public class OnUpdateLevelSignal : Signal
    {
    }

    public class ShowPlotFillLevelRewardPanel : Signal<MetaPlotFillRewardVO>
    {
    }

    public class PlotFillRewardPanelClosed : Signal
    {
    }

    public class ShowPlotFillFtue : Signal<int>
    {
    }

    public class PlotFillFtueClosed : Signal
    {
    }

    public class ResetPlotFillLevelSignal : Signal
    {
    }

    public class UpdatePlotBucketInfoSignal : Signal<E_META_ITEM_TYPE>
    {
    }

    public class OnTapPanelClickedSignal : Signal<bool>
    {
    }

    public class PlotFillLevelCompletionSignal : Signal<bool>
    {
    }

    public class OnTapCompleteSignal : Signal
    {
    }

    public class StartFarmAnimSignal : Signal
    {
    }

    public class FarmAnimCompleteSignal : Signal
    {
    }
}
