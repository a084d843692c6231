/*
 * Declares the dice board's signal types, none of which adds members. A generic argument sets the
 * payload, such as the bool passed with dice taps or the int FTUE id that
 * DiceBoardFtuePopUpMediator compares with its view's ftueId.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
	public class ProcessDiceBoardSpinResult: Signal
	{
        
	}
    
	public class OnLoadNewBoardSignal: Signal
	{
        
	}
    
    public class OnUpdateBoardSignal: Signal
    {
    }
    
    public class ResetDiceBoardSignal: Signal
    {
        
    }
    
    public class OnTapDiceSignal: Signal<bool>
    {
        
    }

    public class OnTapDiceACKSignal : Signal<bool>
    {

    }

    public class OnRollCompleteSignal : Signal
    {
        
    }

    public class DiceBoardLevelCompletionSignal: Signal<bool>
    {
	    
    }

    public class DiceBoardLevelRewardClosed : Signal
    {
        
    }

    public  class UpdateDiceLevelInfoSignal : Signal
    {
        
    }

    public class ShowDiceBoardFtue : Signal<int>
    {

    }

    /// <summary>
    /// Dispatched by the FTUE pop-up mediator when its OK button is clicked.
    /// </summary>
    public class HideDiceBoardFtue : Signal
    {

    }

    public class StartNPCMovement : Signal
    {

    }
}
