/*
 * Adds a pause reason to gameModel.pauseFlags and shows the pause view only when it is the first
 * reason set; nothing here clears the flags.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	public class PauseGameCommand : VBCommand
	{

		[Inject]
		public ENUM_PAUSE_TYPE pauseType { get; set; }

		[Inject]
		public GameModel gameModel { get; set; }

		[Inject]
		public PauseViewSignal PauseViewSignal { get; set; }

		public override void Execute()
		{
			base.Execute();

			VBLog.LeaveBreadcrumb("PauseGameCommand: " + pauseType);
			
			if (gameModel.pauseFlags.value == 0)
			{
				PauseViewSignal.Dispatch();
			}

			gameModel.pauseFlags.SetBit(pauseType);
			
			Release();
		}
	}
}
