/*
 * Connects spin results to mystery room loading. OnInit puts the view's asset references into the
 * shared MetaMysteryAssets and initialises them before listening to signals, so the lookups are
 * ready when a room loads. Each spin result either rebuilds the room from the prefab when the
 * level has changed, re-signals the current room, or ends the meta game. Reward panels are
 * forwarded to the view's reward dialog.
 */
using System;
using System.Collections;


using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery{
	public class MysteryGameMediator : VBSceneMediator {

		private MysteryGameView _view;

		/// <summary>
		/// Starts at -1 so the first spin result differs from it and builds a room.
		/// </summary>
		private int currentLevelID = -1;

		[Inject]
		public MysteryGameView view{
			set{
				_view = value;
				base.view = _view;
			}
			get{return _view;}
		}

		[Inject]
		public MetaMysteryAssets assetManager {get;set;}

		[Inject]
		public MetaMysteryModel mysteryModel {get;set;}

		[Inject]
		public ProcessMysterySpinResult processResult {get;set;}

		[Inject]
		public LoadMysteryRoomSignal loadMysteryRoomSignal {get;set;}

		[Inject]
		public ShowMysteryLevelRewardPanel showRewardPanel{get;set;}

		[Inject]
		public ShowDialogSignal showDialogSignal{get;set;}

		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal{get;set;}

		[Inject]
		public MetaGameObjectRefs metaGameObjectRefs {get;set;}



		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.mystery.MysteryGameMediator";
		

		public override void OnInit ()
		{				
			base.OnInit ();
			view.InitView ();
			assetManager.References = view.AssetList;
			assetManager.References.Init();
			processResult.AddListener(ProcessSpinResult);
			showRewardPanel.AddListener(ShowRewardDialog);
			
		}

		/// <summary>
		/// Example: results for levels 2, 2, 3 build a room, dispatch loadMysteryRoomSignal(false),
		/// then build again. Once isMetaGameComplete is set, only the loading overlay is hidden and
		/// the completion signal fires.
		/// </summary>
		private void ProcessSpinResult(){
			if (!mysteryModel.isMetaGameComplete)
			{
				if (currentLevelID != mysteryModel.currentLevel)
				{
					currentLevelID = mysteryModel.currentLevel;
					CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, LoadMysteryRoom(0f));
				}
				else
				{
					loadMysteryRoomSignal.Dispatch(false);
				}
			}
			else
			{
				view.RoomLoadingObject.SetActive(false);
				onTLCCompleteSignal.Dispatch();
			}
		}

		/// <summary>
		/// Instantiation happens before the wait, so the new room exists when
		/// loadMysteryRoomSignal(true) is sent. The loading overlay stays up for 0.5 seconds after
		/// that dispatch.
		/// </summary>
		private IEnumerator LoadMysteryRoom(float delayInSec)
		{


			view.RoomLoadingObject.SetActive(true);
			metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
			metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
			InstantiateRoomObject();

			yield return new WaitForSeconds(delayInSec);

			loadMysteryRoomSignal.Dispatch(true);

			LeanTween.delayedCall(0.5f, () =>
			{
				view.RoomLoadingObject.SetActive(false);
				
			});

		}

		/// <summary>
		/// Any previous room is destroyed first, so only one room lives under the marker. SetParent
		/// with false keeps local values, which are then reset to the origin and unit scale.
		/// Passing true to GetComponentsInChildren includes inactive children in ForceInitView.
		/// </summary>
		private void InstantiateRoomObject()
		{
			if (view.roomObject != null)
			{
				GameObject.Destroy(view.roomObject);
				view.roomObject = null;
			}
			view.roomObject = Instantiate(assetManager.References.RoomPrefab);
			view.roomObject.transform.SetParent(view.RoomObjectMarker, false);
			view.roomObject.transform.localPosition = Vector3.zero;
			view.roomObject.transform.localScale = Vector3.one;
			view.roomObject.transform.SetAsLastSibling();
			foreach (var view in view.roomObject.GetComponentsInChildren<VBView>(true))
			{
				view.ForceInitView();
			}
		}

		private void ShowRewardDialog(MetaMysteryRewardVO vo)
		{
			showDialogSignal.Dispatch(vo, view.RewardDialog);
		}

		public override void Cleanup ()
		{	
			try{
				processResult.RemoveListener(ProcessSpinResult);
				showRewardPanel.RemoveListener(ShowRewardDialog);
			}catch(Exception e){
				VBLog.LogHandledException (new LogException("[MysteryGameMediator]: Cleanup: Error", e));
			}finally{
				base.Cleanup();
			}
		}
	}
}
