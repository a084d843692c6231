/*
 * Loads or refreshes a mystery room, started with a bool saying whether a new room is being
 * loaded. If the metagame is complete, it plays the completion fanfare and dispatches
 * onTLCCompleteSignal instead. Otherwise a coroutine resets and starts the level for a new room
 * and waits the loading-screen time. It shows the intro dialog, plus the FTUE dialog for new
 * players, when the intro is not done, and finally dispatches the room update, removes the
 * coroutine manager and releases the command.
 */
using System;
using UnityEngine;
using System.Collections;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
	public class MysteryRoomCommand : VBCommand
	{
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
		
		[Inject]
		public bool loadNewRoom { get; set; }
		
		[Inject]
		public MetaMysteryModel mysteryModel { get; set; }
		
		[Inject]
		public PlayerModel playerModel { get; set; }

		[Inject]
		public StartMysteryLevelSignal startMysteryLevelSignal { get; set; }
		
		[Inject]
		public UpdateMysteryRoomSignal updateMysteryRoomSignal { get; set; }
		
		[Inject]
		public ResetMysteryRoomSignal resetMysteryRoomSignal { get; set; }
		
		[Inject]
		public ShowMetaDialog showMetaDialog { get; set; }
		
		[Inject]
		public MetaGameMysteryDialogCompleted metaGameMysteryDialogCompleted { get; set; }

		[Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

		/// <summary>
		/// Key for this command's coroutine manager entry; each finishing path removes the entry by
		/// this same name.
		/// </summary>
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.mystery.MysteryRoomCommand";

		public override void Execute()
		{
			base.Execute();
			try
			{
                if (mysteryModel.isMetaGameComplete)
                {
                    Debug.Log("  *********  MetagameComplete ******* ");
					commonGameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare",false);
					onTLCCompleteSignal.Dispatch();
                }
                else
                {
                    CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ProcessGamePlay());
                    // Retain keeps the command alive while the coroutine runs; each finishing path
                    // calls Release.
                    Retain();
                }
            }
			
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[MysteryRoomCommand]: DispatchResult: Error: ", e));
			}
		}
		
		private IEnumerator ProcessGamePlay()
		{
			if (loadNewRoom)
			{
				resetMysteryRoomSignal.Dispatch();
				startMysteryLevelSignal.Dispatch();
				
				// For a new room, the reset and start signals go out before the loading-screen
				// wait; for a refresh, only the wait and the update run.
				yield return new WaitForSeconds(MetaMysteryConstants.ROOM_LOADINGSCREEN_DURATION);
				if (!mysteryModel.IsIntroComplete)
				{
					showMetaDialog.Dispatch(new MetaGameDialogVO(mysteryModel.currentLevel, MetaGameDialogVO.DialogType.Intro));
					metaGameMysteryDialogCompleted.AddListener(OnIntroComplete);
					Retain();
				}
				else
				{
					updateMysteryRoomSignal.Dispatch();
					CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
					Release();
				}
			}
			else
			{
				yield return new WaitForSeconds(MetaMysteryConstants.ROOM_LOADINGSCREEN_DURATION);
				updateMysteryRoomSignal.Dispatch();
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				Release();
			}
		}

		/// <summary>
		/// Stays subscribed across both dialogs. The intro sets IsIntroComplete and, for a new
		/// player, opens the FTUE dialog, whose completion comes back here. Only after that is the
		/// listener removed and the room updated.
		/// </summary>
		private void OnIntroComplete(MetaGameDialogVO.DialogType dialogType)
		{
			if (dialogType == MetaGameDialogVO.DialogType.Intro)
			{
				mysteryModel.IsIntroComplete = true;
				if (playerModel.IsUserNewToMetagame)
				{
					showMetaDialog.Dispatch(new MetaGameDialogVO(mysteryModel.currentLevel,MetaGameDialogVO.DialogType.Ftue));
					Retain();
				}
				else
				{
					metaGameMysteryDialogCompleted.RemoveListener(OnIntroComplete);
					updateMysteryRoomSignal.Dispatch();
					CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
					Release();
				}
			}
			else if (dialogType == MetaGameDialogVO.DialogType.Ftue)
			{
				metaGameMysteryDialogCompleted.RemoveListener(OnIntroComplete);
				updateMysteryRoomSignal.Dispatch();
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				Release();
			}
		}
	}
}
