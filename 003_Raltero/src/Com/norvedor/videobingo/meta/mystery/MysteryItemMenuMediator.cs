/*
 * Fills and shows the item selection menu when a mystery level starts, and opens or closes it in
 * response to other meta game signals. The hint mediator's collectible update decides through
 * OnToggleMenu whether the menu is open. Showing a dialog or selection feedback hides the menu
 * together with the back-to-bingo and help buttons, and completing a dialog brings those buttons
 * back.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery{
	public class MysteryItemMenuMediator : VBSceneMediator {
		private MysteryItemMenuView _view;

		[Inject]
		public MysteryItemMenuView view{
			set{
				_view = value;
				base.view = _view;
			}
			get{return _view;}
		}

		[Inject]
		public  MetaMysteryModel mysteryModel{get;set;}

		[Inject]
		public StartMysteryLevelSignal startMysteryLevelSignal {get;set;}

		[Inject]
		public ShowItemSelectionFeedBack showItemSelectionFeedBack {get;set;}

		[Inject]
		public MetaGameMysteryDialogCompleted metaGameMysteryDialogCompleted {get;set;}


		[Inject]
		public UpdateCollectibleInfoSignal updateCollectibleInfoSignal {get;set;}


		[Inject]
		public ShowMetaDialog showMetaDialog {get;set;}


		[Inject]
		public MysteryLevelCompletionSignal metaNodeCompleteSignal{get;set;}

		[Inject]
		public CollectionsModel collectionsModel {get;set;}

		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal {get;set;}

		[Inject]
		public MetaGameObjectRefs metaGameObjectRefs {get;set;}



		public override void OnInit ()
		{				
			base.OnInit ();
			view.InitView ();
			startMysteryLevelSignal.AddListener(LoadLevelData);
			showItemSelectionFeedBack.AddListener(OnShowItemSelectionFeedBack);
			metaGameMysteryDialogCompleted.AddListener(OnDialogCompleted);
			updateCollectibleInfoSignal.AddListener(OnToggleMenu);
			showMetaDialog.AddListener(OnShowMetaDialog);
			metaNodeCompleteSignal.AddListener(OnLevelComplete);
			onTLCCompleteSignal.AddListener(OnTLCComplete);
			
		}
		
		/// <summary>
		/// Fills MenuItemViews in the dictionary's enumeration order, one slot per entry in
		/// currentItemsStatus. Three statuses fill slots 0, 1 and 2, so MenuItemViews must have at
		/// least as many slots as there are statuses.
		/// </summary>
		private void LoadLevelData(){

			var tempCount = 0;

			foreach (KeyValuePair<int, ENUM_NODE_PROGRESSION_STATUS> kvp in mysteryModel.currentItemsStatus)
			{
				view.MenuItemViews[tempCount].InitItem(mysteryModel.GetItemInfo(mysteryModel.currentLevel, kvp.Key));
				tempCount++;
			}
			view.ShowDialog();
			

		}

		public void OnShowItemSelectionFeedBack(MetaGameItemSelectionFeedBackVO itemSelectionFeedBack){
			
			view.HideDialog();
			metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
			metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(false);
		}

		/// <summary>
		/// Intro, Ftue and SelectionFeedBack reopen the menu only when the collectible count
		/// reaches maxRequired/5 in integer division. Every listed type restores the back and help
		/// buttons hidden by OnShowMetaDialog or OnShowItemSelectionFeedBack.
		/// </summary>
		public void OnDialogCompleted(MetaGameDialogVO.DialogType dialogType){

			switch (dialogType)
			{
				case MetaGameDialogVO.DialogType.Intro:
					if (collectionsModel.GetCollectiblesCount() >= ((int)collectionsModel.maxRequired/5)){
						view.ShowDialog();
					}
					metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
					metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(true);
				break;

				case MetaGameDialogVO.DialogType.Outro:
					metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
					metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(true);
				break;

				case MetaGameDialogVO.DialogType.Ftue:
				case MetaGameDialogVO.DialogType.SelectionFeedBack:
					if (collectionsModel.GetCollectiblesCount() >= ((int)collectionsModel.maxRequired/5)){
						view.ShowDialog();
					}
					metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
					metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(true);
				break;
			}

		}

		/// <summary>
		/// Driven by the hint mediator's OnUpdateLevel: true when the collectible threshold is met,
		/// false while the room still has items below it.
		/// </summary>
		public void OnToggleMenu(bool toggle){
			
			if (toggle)
			{
				view.ShowDialog();
			}
			else
			{
				view.HideDialog();
			}
			
		}
		

		public void OnLevelComplete(bool nodecomplete){
			if (nodecomplete){
				view.HideDialog();
			}
		}

		public void OnShowMetaDialog(MetaGameDialogVO metadDialog){
			view.HideDialog();
			metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
			metaGameObjectRefs.GetMetagameHelpBtn().gameObject.SetActive(false);
		}

		public void OnTLCComplete(){
			view.HideDialog();
		}

		/// <summary>
		/// The finally block runs base.Cleanup even if removing a listener throws.
		/// </summary>
		public override void Cleanup ()
		{	
			try{
				startMysteryLevelSignal.RemoveListener(LoadLevelData);
				showItemSelectionFeedBack.RemoveListener(OnShowItemSelectionFeedBack);
				metaGameMysteryDialogCompleted.RemoveListener(OnDialogCompleted);
				updateCollectibleInfoSignal.RemoveListener(OnToggleMenu);
				showMetaDialog.RemoveListener(OnShowMetaDialog);
				metaNodeCompleteSignal.RemoveListener(OnLevelComplete);
				onTLCCompleteSignal.RemoveListener(OnTLCComplete);
			}catch(Exception e){
				VBLog.LogHandledException (new LogException("[MysteryItemMenuMediator]: Cleanup: Error", e));
			}finally{
				base.Cleanup();
			}
		}
	}
}
