/*
 * Presents the collectibles panel: a bag, one collectible canvas and counter per character index,
 * and helpers that start fly and floating-text animations with UI sorting. The mediator fills
 * inRaceCharIds and makes every visibility call. The view only toggles objects and sets texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceCollectiblesCountersView : VBSceneView
	{
		public GameObject[] collectibles;
		public GameObject bag;
		public Text[] counters;
		[HideInInspector]
		public List<int> inRaceCharIds = new List<int>();

		public override bool InitView()
		{
			base.InitView();
			return true;
		}

		public void ShowBag()
		{
			bag.SetActive(true);
		}

		public void HideBag()
		{
			bag.SetActive(false);
		}

		public void ShowCollectibles()
		{
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Re-enables the panel's Image before hiding it. This undoes ShowSprite(false) from the
		/// fed animation, so the backdrop is visible the next time ShowCollectibles runs.
		/// </summary>
		public void HideCollectibles()
		{
			ShowSprite(true);
			gameObject.SetActive(false);
		}

		public void ShowSprite(bool bol)
		{
			GetComponent<Image>().enabled = bol;
		}

		public void ShowCollectiblesAtIndex(int index)
		{
			collectibles[index].SetActive(true);
		}

		public void HideCollectiblesAtIndex(int index)
		{
			collectibles[index].SetActive(false);
			// A re-shown canvas starts at "0" until SetCollectiblesCounters writes its new total.
			counters[index].text = "0";
		}

		public void EnableDrinksSpawnMarker(GameObject drinksSpawnMarker)
		{
			drinksSpawnMarker.SetActive(true);
		}

		public void DisableDrinksSpwanMarker(GameObject drinksSpawnMarker)
		{
			drinksSpawnMarker.SetActive(false);
		}

		public void SetCollectiblesCounters(int index, int value)
		{
			counters[index].text = value.ToString();
		}

		public void ShowObjectFlyAnimation(GameObject obj, Transform startposition, Transform toPosition, Sprite sprite, CoinAnimCallback callback = null)
		{
			// Sorting is set on the passed object, which the mediator takes straight from the
			// prefab table, before the fly animation starts. ShowAwardText instead sets it on the
			// object CoinAnimator returns.
			Canvas coinCanvas = obj.GetComponent<Canvas>();
			coinCanvas.sortingLayerName = "UI";
			coinCanvas.sortingOrder = 4;
			CoinAnimator.ObjectRunnerWithFlyAnim(obj, startposition, toPosition, sprite, callback, animDuration: 0.95f, spawnInterval: 0.05f);
		}

		public void ShowAwardText(GameObject prefabObj, string text, Transform parent, CoinAnimCallback callback = null)
		{
			// Uses a float duration argument of 2.0, longer than the 0.95 the bet meter's award
			// text uses.
			GameObject coin = CoinAnimator.ShowTextFloatEffect(prefabObj, parent, text, 2.0f, callBackFunction: callback);
			Canvas coinCanvas = coin.GetComponent<Canvas>();
			coinCanvas.sortingLayerName = "UI";
			coinCanvas.sortingOrder = 4;
		}

		public override void Cleanup()
		{
			try
			{
				inRaceCharIds.Clear();
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(new LogException("[RaceCollectiblesCountersView]: Cleanup: Error", ex));
			}

			base.Cleanup();
		}
	}
}
