/*
 * Drives the hint button and the "collect collectibles" pop-up on the mystery room screen. OnInit
 * subscribes handlers to several signals, and those handlers show or hide the two widgets based on
 * how many collectibles the player has. When the button is pressed, ShowHint picks a random active
 * item in the room and dispatches a glow for it. It then blocks the button for the level's hint
 * reveal time. Clicking an object, showing a dialog, completing a level, or finishing the meta
 * game hides the button. Cleanup removes every subscription made in OnInit.
 */
using System;
using System.Collections;


using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery{
	public class MetaGameMysteryHintMediator : VBSceneMediator {


		/// <summary>
		/// The setter also hands the view to the base mediator, so the base class and this class
		/// work on the same instance.
		/// </summary>
		private MetaGameMysteryHintView _view;
		[Inject]
		public MetaGameMysteryHintView view{
			set{
				_view = value;
				base.view = _view;
			}
			get{return _view;}
		}

		[Inject]
		public ShowHintGlow showHintGlow{get;set;}


		[Inject]
		public MetaMysteryModel metaMysteryModel {get;set;}

		[Inject]
		public OnMysteryObjectClick onMysteryObjectClick {get;set;}

		[Inject]
		public MetaGameMysteryDialogCompleted metaGameMysteryDialogCompleted {get;set;}

		[Inject]
		public UpdateLevelInfoSignal updateLevelInfoSignal {get;set;}


		[Inject]
		public UpdateCollectibleInfoSignal updateCollectibleInfoSignal {get;set;}

		[Inject]
		public CollectionsModel collectionsModel {get;set;}


		[Inject]
		public ShowMetaDialog showMetaDialog {get;set;}

		[Inject]
		public MysteryLevelCompletionSignal metaNodeCompleteSignal{get;set;}

		[Inject]
		public PlayerModel playerModel {get;set;}

		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal {get;set;}

		[Inject]
		public MetaGameObjectRefs metaGameObjectRefs {get;set;}


		/// <summary>
		/// Names the CoroutineManager slot for ShowHint, so MysteryObjectClick and Cleanup can
		/// remove that slot by name.
		/// </summary>
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.mystery.MetaGameMysteryHintMediator";	
		private HintInfo hintInfo;
		private WaitForSeconds waitTime;
		

		/// <summary>
		/// The order matters. The pop-up is hidden and the button is shown first, then
		/// OnTLCFTUEActive runs last, so for a new player it hides the button again.
		/// </summary>
		public override void OnInit ()
		{				
			base.OnInit ();
			view.hintButton.onClick.AddListener (OnClickHintButton);
			view.InitView ();
			onMysteryObjectClick.AddListener(MysteryObjectClick);
			metaGameMysteryDialogCompleted.AddListener(OnDialogCompleted);
			updateLevelInfoSignal.AddListener(OnUpdateLevel);
			showMetaDialog.AddListener(OnShowMetaDialog);
			metaNodeCompleteSignal.AddListener(OnLevelComplete);
			onTLCCompleteSignal.AddListener(OnMetaGameComplet);
			view.HideCollectiblePopUp();
			view.ShowHintButton();
			OnTLCFTUEActive();
			
		}

		public void OnClickHintButton(){

			CoroutineManager.StartCoroutine (COROUTINES_MANAGER_NAME, ShowHint ());
			
		}

		/// <summary>
		/// A fresh WaitForSeconds is built on each call, so the current level's hintRevealTime is
		/// used. HintCountForLevel only increases when there is an item to hint at. Random.Range
		/// with int bounds excludes the maximum: with 3 active items the index is 0, 1 or 2.
		/// ToggleHintButton(true) makes the button non-interactable, and ToggleHintButton(false)
		/// re-enables it once the wait ends. If the room is empty, the coroutine just yields once.
		/// </summary>
		IEnumerator ShowHint(){

			waitTime = new WaitForSeconds((float)metaMysteryModel.GetCurrentLevelInfo().hintRevealTime);
			
			if (metaMysteryModel.activeItemsInRoom.Count > 0){
				metaMysteryModel.HintCountForLevel ++;
				hintInfo.itemId = metaMysteryModel.activeItemsInRoom[UnityEngine.Random.Range(0,metaMysteryModel.activeItemsInRoom.Count)];
				showHintGlow.Dispatch(hintInfo);
				view.ToggleHintButton(true);
				yield return waitTime;
				view.ToggleHintButton(false);
			}else{
				yield return null;
			}
			
		}

		/// <summary>
		/// The threshold is maxRequired/5 in integer division. With maxRequired 24 it is 4, so 4
		/// collectibles show the hint button. Intro shows the pop-up below the threshold unless the
		/// player is new to the meta game. Ftue shows the pop-up without that check.
		/// SelectionFeedBack only ever shows the button, and Outro changes nothing.
		/// </summary>
		public void OnDialogCompleted(MetaGameDialogVO.DialogType dialogType){

			switch (dialogType)
			{
				case MetaGameDialogVO.DialogType.Intro:
					
					if (collectionsModel.GetCollectiblesCount() >= ((int)collectionsModel.maxRequired/5)){
						view.ShowHintButton();
						return;
					}

					if (playerModel.IsUserNewToMetagame){
						return;
					}

					view.ShowCollectiblePopUp();
				break;

				case MetaGameDialogVO.DialogType.Ftue:

					if (collectionsModel.GetCollectiblesCount() >= ((int)collectionsModel.maxRequired/5)){
						view.ShowHintButton();
						return;
					}

					view.ShowCollectiblePopUp();
				break;

				case MetaGameDialogVO.DialogType.Outro:
				break;
				case MetaGameDialogVO.DialogType.SelectionFeedBack:
					if (collectionsModel.GetCollectiblesCount() >= ((int)collectionsModel.maxRequired/5)){
						view.ShowHintButton();
					}
				break;
			}
		}

		/// <summary>
		/// The button is re-enabled directly here instead of relying on ShowHint's timed re-enable.
		/// Then the hint coroutine slot is removed and the button is hidden.
		/// </summary>
		public void MysteryObjectClick(int itemid){
			view.ToggleHintButton(false);
			CoroutineManager.RemoveManager (COROUTINES_MANAGER_NAME);
			view.HideHintButton();
		}

		public void OnShowMetaDialog(MetaGameDialogVO metadDialog){
			view.HideHintButton();
		}
		
		/// <summary>
		/// This uses the current level's collectiblesRequired rather than
		/// collectionsModel.maxRequired. With 10 required the threshold is 2. Below it, with items
		/// still in the room, the menu is told to close (false) and the hint button is hidden.
		/// Below it with an empty room, nothing happens. At or above the threshold, the menu is
		/// told to open and the button replaces the pop-up.
		/// </summary>
		public void OnUpdateLevel(){
			if ((int)metaMysteryModel.GetCurrentLevelInfo().collectiblesRequired/5 > collectionsModel.GetCollectiblesCount()){
				if (metaMysteryModel.activeItemsInRoom.Count > 0){
					if (metaMysteryModel.IsIntroComplete){
						view.ShowCollectiblePopUp();
					}
					updateCollectibleInfoSignal.Dispatch(false);
					view.HideHintButton();
					return;
				}
			}else{
				updateCollectibleInfoSignal.Dispatch(true);
				view.ShowHintButton();
				view.HideCollectiblePopUp();
			}
		}

		public void OnLevelComplete(bool nodecomplete){
			if (nodecomplete){
				view.HideHintButton();
			}
		}

		/// <summary>
		/// For a new player, this hides the hint button and deactivates the back-to-bingo and help
		/// buttons.
		/// </summary>
		public void OnTLCFTUEActive(){

			if (playerModel.IsUserNewToMetagame){
				view.HideHintButton();
				metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
				metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(false);
			}

		}

		public void OnMetaGameComplet(){
			view.ShowTlcCompleteDialog();
			view.HideHintButton();
		}

		/// <summary>
		/// The finally block runs base.Cleanup even if removing a listener throws. Any such
		/// exception is logged instead of propagated.
		/// </summary>
		public override void Cleanup ()
		{	
			try{
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				view.hintButton.onClick.RemoveListener(OnClickHintButton);
				onMysteryObjectClick.RemoveListener(MysteryObjectClick);
				metaGameMysteryDialogCompleted.RemoveListener(OnDialogCompleted);
				updateLevelInfoSignal.RemoveListener(OnUpdateLevel);
				showMetaDialog.RemoveListener(OnShowMetaDialog);
				metaNodeCompleteSignal.RemoveListener(OnLevelComplete);
				onTLCCompleteSignal.RemoveListener(OnMetaGameComplet);			
			}catch(Exception e){
				VBLog.LogHandledException (new LogException("[MetaGameMysteryHintMediator]: Cleanup: Error", e));
			}finally{
				base.Cleanup();
			}
		}

	}
}
