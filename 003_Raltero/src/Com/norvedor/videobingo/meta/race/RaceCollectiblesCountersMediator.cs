/*
 * Runs the collectibles sequence for racing characters after UpdateCollectiblesCountersSignal.
 * Collectibles first fly from the bag to one slot per racing character, and each finished flight
 * fills the next counter. Once all flights have landed, a coroutine hides the bag, flies each
 * collectible from its slot to its character and shows an extra-item token award if the model has
 * one. It then tidies up and dispatches StartCharDrinkAnimSignal. The character id list lives on
 * the view and is shared by every step, so it must stay unchanged until the coroutine clears it at
 * the end.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceCollectiblesCountersMediator : VBSceneMediator
	{
		private RaceCollectiblesCountersView _view;
		[Inject] public RaceCollectiblesCountersView view { get { return _view; } set { _view = value; base.view = _view; } }
		[Inject] public UpdateCollectiblesCountersSignal updateCollectiblesCountersSignal { get; set; }
		[Inject] public StartCharDrinkAnimSignal startCharDrinkAnimSignal { get; set; }
		[Inject] public MetaRaceModel metaRaceModel { get; set; }
		[Inject] public MetaRaceAssetReferences raceAssets { get; set; }
		[Inject] public MetaRaceObjRefs metaRaceObjRefs { get; set; }
		[Inject] private VBAudioController vbAudioController { get; set; }

		/// <summary>
		/// Number of fly-up animations finished in the current sequence. It is reset to 0 each time
		/// a sequence starts.
		/// </summary>
		private int count;
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.race.RaceCollectiblesCountersMediator";

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			updateCollectiblesCountersSignal.AddListener(UpdateCollectiblesCounters);
			view.HideCollectibles();
			metaRaceObjRefs.GetCollectiblesParent().SetActive(false);
		}

		public void UpdateCollectiblesCounters()
		{
			vbAudioController.PlaySound("SFX_Bag_Appear");
			view.ShowBag();
			// AddRange appends, so this relies on the list having been cleared at the end of the
			// previous sequence or by the view's Cleanup.
			view.inRaceCharIds.AddRange(metaRaceModel.GetRaceCharIds());
			count = 0;
			ShowCollectiblesAnim();
		}

		private void ShowCollectiblesAnim()
		{
			// Slot transforms are picked by list position i, while canvases and sprites are picked
			// by character id (canvas index is id - 1). With ids [3, 1], slot 0 shows canvas 2
			// with sprite 3.
			for (int i = 0; i < view.inRaceCharIds.Count; i++)
			{
				// enable collectibles parent
				metaRaceObjRefs.GetCollectiblesParent().SetActive(true);

				var collectiblesTranform = metaRaceObjRefs.GetCollectiblesTransformById(i);

				//show the collectibles canvus
				view.ShowCollectiblesAtIndex(view.inRaceCharIds[i] - 1);
				//show drinks spawn point marker
				view.EnableDrinksSpawnMarker(collectiblesTranform.gameObject);
				var prefabObj = raceAssets.GetPrefabByName("PfCollectible");
				view.ShowObjectFlyAnimation(prefabObj, view.bag.transform, collectiblesTranform,
						raceAssets.GetCollectiblesSpriteById(view.inRaceCharIds[i]), OnCollectiblesAnimComplete);
			}
			vbAudioController.PlaySound("SFX_Collectible_Fly_Up");
		}

		private void OnCollectiblesAnimComplete()
		{
			view.ShowCollectibles();
			// Completions are matched to ids by arrival order: the n-th callback writes the
			// counter for the n-th id in the list, whichever flight actually ended.
			int id = view.inRaceCharIds[count] - 1;
			int updatedCount = metaRaceModel.GetCollectiblesForId(view.inRaceCharIds[count]);
			view.SetCollectiblesCounters(id, updatedCount);
			count++;
			// Count reaches the list length only on the last callback, so the fed coroutine starts
			// once per sequence.
			if (count == view.inRaceCharIds.Count)
			{
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowDrinksFedAnim());
			}
		}

		private IEnumerator ShowDrinksFedAnim()
		{
			yield return new WaitForSeconds(0.5f);
			view.HideBag();
			yield return new WaitForSeconds(0.5f);
			vbAudioController.PlaySound("SFX_Collectible_Fly_Down");

			for (int i = 0; i < view.inRaceCharIds.Count; i++)
			{
				Transform startPos = metaRaceObjRefs.GetCollectiblesTransformById(i);
				var raceNpcView = metaRaceObjRefs.GetNPCViewById(view.inRaceCharIds[i] - 1);
				var endPos = raceNpcView.collectibleAnim.transform;
				var sprite = raceAssets.GetCollectiblesSpriteById(view.inRaceCharIds[i]);
				var prefabObj = raceAssets.GetPrefabByName("PfCollectible");
				view.ShowObjectFlyAnimation(prefabObj, startPos, endPos, sprite);
				view.HideCollectiblesAtIndex(view.inRaceCharIds[i] - 1);
			}

			// Hides the panel's backdrop image while collectibles travel to the characters.
			// HideCollectibles turns it back on.
			view.ShowSprite(false);
			if (metaRaceModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.EXTRA_ITEM))
			{
				GameObject coinAward = raceAssets.GetPrefabByName("PfTokenAward");
				string coinText = string.Format("{0} for Extra Juice", metaRaceModel.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.EXTRA_ITEM));
				view.ShowAwardText(coinAward, coinText, transform);
				vbAudioController.PlaySound("SFX_Coin_Reward");
			}

			yield return new WaitForSeconds(2.1f);
			metaRaceObjRefs.GetCollectiblesParent().SetActive(false);
			for (int i = 0; i < view.inRaceCharIds.Count; i++)
			{
				var beginPos = metaRaceObjRefs.GetCollectiblesTransformById(i);
				//disable drinks spawn point marker
				view.DisableDrinksSpwanMarker(beginPos.gameObject);
			}
			// Cleared only after both loops have used the list and before the signal, so the next
			// sequence starts from an empty list.
			view.inRaceCharIds.Clear();
			OnDrinksFedAnimComplete();
			view.HideCollectibles();
		}

		private bool CanGetCoinAward(int index)
		{
			TrackInfo trackInfo = metaRaceModel.GetTrackDataForCharId(index);
			// True when the character has more collectibles than its track span. For example,
			// fromPositionIndex 2 and toPositionIndex 5 give a span of 3, so 4 collectibles return
			// true and 3 return false.
			if (metaRaceModel.GetCollectiblesForId(index) > (trackInfo.toPositionIndex - trackInfo.fromPositionIndex))
			{
				return true;
			}

			return false;
		}

		void OnDrinksFedAnimComplete()
		{
			startCharDrinkAnimSignal.Dispatch();
		}

		public override void Cleanup()
		{
			try
			{
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				updateCollectiblesCountersSignal.RemoveListener(UpdateCollectiblesCounters);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(new LogException("[RaceCollectiblesCountersMediator]: Cleanup: Error", ex));
			}

			base.Cleanup();
		}
	}
}
