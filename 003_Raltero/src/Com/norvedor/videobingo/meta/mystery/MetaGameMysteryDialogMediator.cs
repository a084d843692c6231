/*
 * Runs a mystery dialog sequence. A ShowMetaDialog or ShowItemSelectionFeedBack signal shows the
 * view and has the asset references load dialog lines for a level, or for a room and item. The
 * lines are then displayed one at a time, indexed by count. A line advances on tap, or after one
 * second when the view's timer flag is set. When count reaches the list length, or a skip button
 * is pressed, the view hides and MetaGameMysteryDialogCompleted is dispatched half a second later
 * with the current dialog type. Every coroutine is started under one named manager, which tap,
 * skip and cleanup remove.
 */
using System.Collections;
using UnityEngine;
using Zenject;
using UnityEngine.Events;
namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaGameMysteryDialogMediator : VBSceneMediator
	{
		/// <summary>
		/// The setter also assigns base.view, so the base mediator and this class work on the same
		/// view instance.
		/// </summary>
		[Inject]
		public MetaGameMysteryDialogView view
		{
			get { return _view; }
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		[Inject]
		public ShowMetaDialog showMetaDialog { get; set; }

		[Inject]
		public ShowItemSelectionFeedBack showItemSelectionFeedBack { get; set; }
		
		[Inject]
		public MetaMysteryAssets assetReference { get; set; }

		[Inject]
		public MetaMysteryModel metaMysteryModel { get; set; }

		[Inject]
		public MetaGameMysteryDialogCompleted metaGameMysteryDialogCompleted { get; set; }

		[Inject]
		CommonGameObjectRefs commonGameObjectRefs;

		MetaGameMysteryDialogView _view;
		/// <summary>
		/// Set by both entry points; it selects the branch in GetMetaDialogInfo and is the payload
		/// of the completion signal.
		/// </summary>
		MetaGameDialogVO.DialogType dialogType;
		MetaGameDialogInfo metaGameDialogInfo;
		/// <summary>
		/// Cached WaitForSeconds objects are reused on every yield instead of being allocated per
		/// line.
		/// </summary>
		WaitForSeconds DialogWaitTime = new WaitForSeconds(1);
		WaitForSeconds DialogCompleteDispatchWaitTime = new WaitForSeconds(0.5f);
		/// <summary>
		/// Index of the next line to show; reset to 0 whenever a new dialog starts, and 0 also
		/// selects the opening sound in PlayMysteryDialogSound.
		/// </summary>
		int count;
		/// <summary>
		/// Both the one-second advance wait and the half-second completion wait run under this
		/// name, so RemoveManager on it affects both.
		/// </summary>
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.mystery.MetaGameMysteryDialogMediator";
		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			// Both skip buttons lead to the same handler, whichever panel is showing.
			view.DetectiveSkip.onClick.AddListener(OnSkip);
			view.SuspectSkip.onClick.AddListener(OnSkip);
			view.TaptoContinue.onClick.AddListener(TapToContinue);
			// The dialog stays hidden until one of the two signals arrives.
			view.HideDialog();
			showMetaDialog.AddListener(OnShowMetaDialog);
			showItemSelectionFeedBack.AddListener(OnShowItemSelectionFeedBack);
		}

		public void OnShowMetaDialog(MetaGameDialogVO introoutroVo)
		{
			view.ShowDialog();
			SetMetaGameDialog(introoutroVo.levelID, introoutroVo.dialogType);
		}

        public void OnShowItemSelectionFeedBack(MetaGameItemSelectionFeedBackVO itemSelectionFeedBack)
        {
			view.ShowDialog();
			SetItemSelectionFeedBack(itemSelectionFeedBack.roomID, itemSelectionFeedBack.itemID);
		}

		public void SetMetaGameDialog(int levelID,MetaGameDialogVO.DialogType dialogType)
        {
			count = 0;
			this.dialogType = dialogType;
			// The load must come before GetMetaDialogInfo, which reads the list this call fills.
			assetReference.References.LoadMetaGameDialogDataByLevelID(levelID, dialogType);
			GetMetaDialogInfo();
		}

        public void SetItemSelectionFeedBack(int roomId, int itemId)
        {
			count = 0;
			dialogType = MetaGameDialogVO.DialogType.SelectionFeedBack;
			// The SelectionFeedBack branch later reads the room and item back through GetRoomId
			// and GetItemId to pick the enlarged sprite.
			assetReference.References.LoadRoomDataByRoomIDLevelID(roomId, itemId);
			GetMetaDialogInfo();
		}

		IEnumerator WaitToSetDialogConfig()
		{
			yield return DialogWaitTime;
			GetMetaDialogInfo();
		}

		void GetMetaDialogInfo()
		{
			switch (dialogType)
			{
				case MetaGameDialogVO.DialogType.Intro:
				case MetaGameDialogVO.DialogType.Outro:
				case MetaGameDialogVO.DialogType.DialogShake:
					// With three loaded lines, calls with count 0, 1 and 2 each show a line; the
					// fourth call finds 3 equal to Count and completes the dialog.
					if (count < assetReference.References.GetMetaGameDialogDataList().Count)
					{
						// The sound plays before count is incremented, so only the first line gets
						// the opening sound.
						PlayMysteryDialogSound();
						metaGameDialogInfo = assetReference.References.GetMetaGameDialogDataByIndex(count);
						view.SetDialogInfo(metaMysteryModel.CharacterName, 
							metaGameDialogInfo.CharacterId,
							assetReference.References.GetCharacterNameById(metaGameDialogInfo.CharacterId),
							metaGameDialogInfo.Dialog,
							assetReference.References.GetCharacterSpriteById(metaGameDialogInfo.CharacterId),
							metaGameDialogInfo.canShowEnlargeItem? assetReference.References.GetFTUESprite(metaGameDialogInfo.FtueId): null,
							metaGameDialogInfo.canShowCollectible? assetReference.References.CollectibleSprite : null,
							metaGameDialogInfo.canShowSkip, 
							metaGameDialogInfo.canShowZoomItem? assetReference.References.GetFTUESprite(metaGameDialogInfo.FtueId): null);
						// Advancing after display means the next tap or timer shows the following
						// line.
						count++;

						// In timed mode the next line is scheduled after one second; otherwise the
						// dialog waits for TapToContinue.
						if (view.ShowDialogOnTimerBasic)
						{
							CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, WaitToSetDialogConfig());
						}
					}
					else
					{
						DialogCompleted();
					}
					break;

				// Unlike the other types, the enlarged sprite here is the room object for the
				// loaded room and item, gated by References.canShowEnlargeItem. No collectible or
				// zoom sprite is passed.
				case MetaGameDialogVO.DialogType.SelectionFeedBack:
					if (count < assetReference.References.GetMetaGameDialogDataList().Count)
					{
						PlayMysteryDialogSound();
						metaGameDialogInfo = assetReference.References.GetMetaGameDialogDataByIndex(count);
						view.SetDialogInfo(metaMysteryModel.CharacterName,
							metaGameDialogInfo.CharacterId,
							assetReference.References.GetCharacterNameById(metaGameDialogInfo.CharacterId),
							metaGameDialogInfo.Dialog,
							assetReference.References.GetCharacterSpriteById(metaGameDialogInfo.CharacterId),
							assetReference.References.canShowEnlargeItem ? assetReference.References.GetRoomObjectById(assetReference.References.GetRoomId(), assetReference.References.GetItemId()) : null,
							null,
							metaGameDialogInfo.canShowSkip, 
							null);
						count++;

						if (view.ShowDialogOnTimerBasic)
						{
							CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, WaitToSetDialogConfig());
						}
					}
					else
					{
						DialogCompleted();
					}
					break;

				// Any other dialog type leaves the view shown and dispatches nothing.
				default:
					break;
			}
		}

		void PlayMysteryDialogSound()
        {
			if (count == 0)
            {
				commonGameObjectRefs.GetAudioController().PlaySound("SFX_Mystery_Text_Box", false);
			}
            else
            {
				commonGameObjectRefs.GetAudioController().PlaySound("SFX_Mystery_Text_Box_New_Text", false);
			}
        }

		public void TapToContinue()
        {
			// The named manager is removed before advancing, so the next line comes from this tap
			// rather than a wait started for the previous line.
			CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
			GetMetaDialogInfo();
        }

		public void OnSkip()
        {
			// Skips are counted per level in the model, which clears them in ResetOnNodeComplete.
			metaMysteryModel.SkipCountForLevel++;
			CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
			DialogCompleted();
        }

		public void DialogCompleted()
		{
			view.HideDialog();
			// The view hides at once, while the completion signal waits half a second.
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, WaitToDispatchDialogComplete());
		}

		IEnumerator WaitToDispatchDialogComplete()
		{
			yield return DialogCompleteDispatchWaitTime;
			// dialogType is read when the wait ends, so it reflects the value at that moment.
			metaGameMysteryDialogCompleted.Dispatch(dialogType);
		}

		public override void Cleanup()
		{
			// A failure while unhooking is logged, and base.Cleanup still runs from the finally
			// block.
			try
			{
				showMetaDialog.RemoveListener(OnShowMetaDialog);
				showItemSelectionFeedBack.RemoveListener(OnShowItemSelectionFeedBack);
				view.DetectiveSkip.onClick.RemoveListener(OnSkip);
				view.SuspectSkip.onClick.RemoveListener(OnSkip);
				view.TaptoContinue.onClick.RemoveListener(TapToContinue);
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[MetaGameMysteryDialogMediator]: Cleanup: Error", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
