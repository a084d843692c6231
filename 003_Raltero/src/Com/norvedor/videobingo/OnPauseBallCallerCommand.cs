/*
 * Pause requests from different sources are kept as separate bits in callerPauseFlags, so the
 * caller stops on the first pause and resumes only once every bit has been cleared.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// This command will fire signals to pause/resume spawning of ball caller balls in main game.
    /// </summary>
	public class OnPauseBallCallerCommand : VBCommand
	{
        [Inject]
		public bool pause { get; set; }

		[Inject]
		public ENUM_CALLER_PAUSE_TYPE callerPauseType { get; set; }

		[Inject]
		public CallerModel callerModel { get; set; }

		[Inject]
		public OnPauseBallCaller OnPauseBallCaller { get; set; }
		[Inject]
		public OnResumeBallCaller OnResumeBallCaller { get; set; }

		public override void Execute()
		{
			if (pause)
			{
				// The pause signal fires only when no flag was set before; pausing again with the
				// same or another type just sets its bit without a second signal.
				if (callerModel.callerPauseFlags.value == 0)
				{
					OnPauseBallCaller.Dispatch();
				}
				callerModel.callerPauseFlags.SetBit(callerPauseType);
			}
			else
			{
				callerModel.callerPauseFlags.UnsetBit(callerPauseType);
				if (callerModel.callerPauseFlags.value == 0)
				{
					OnResumeBallCaller.Dispatch();
				}
			}
			Release();
		}
    }
}
