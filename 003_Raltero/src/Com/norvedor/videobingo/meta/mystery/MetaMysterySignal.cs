/*
 * Declares typed signals for the mystery meta game. Each is an empty subclass of Signal or
 * Signal<T>, so it can be injected and listened to by its own type, and the generic argument is
 * the payload passed to Dispatch. ShowMetaDialog and ShowItemSelectionFeedBack open the dialog
 * mediator, and MetaGameMysteryDialogCompleted carries back the finished dialog type.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class ProcessMysterySpinResult : Signal
    {
    }
    
    public class MysteryLevelCompletionSignal : Signal<bool>
    {
    }

    public class LoadMysteryRoomSignal : Signal<bool>
    {
    }

    public class StartMysteryLevelSignal : Signal
    {
    }

    public class UpdateMysteryRoomSignal : Signal
    {
    }

    public class OnMysteryObjectClick: Signal<int>
    {
    }

    public class UpdateLevelInfoSignal : Signal
    {
    }

    public class ResetMysteryRoomSignal : Signal
    {
    }

    public class ShowMysteryLevelRewardPanel : Signal<MetaMysteryRewardVO>
    {

    }

    public class MysteryLevelRewardPanelClosed : Signal
    {
    }

    /// <summary>
    /// The payload's levelID and dialogType select which lines the mediator loads.
    /// </summary>
    public class ShowMetaDialog : Signal<MetaGameDialogVO>
    {

    }

    public class ShowItemSelectionFeedBack : Signal<MetaGameItemSelectionFeedBackVO>
    {

    }

    public class MetaGameMysteryDialogCompleted : Signal<MetaGameDialogVO.DialogType>
    {

    }

    public class ShowHintGlow : Signal<HintInfo>
    {
    }

    public class UpdateCollectibleInfoSignal : Signal<bool>
    {
    }
}
