/*
 * Scene view for meta bingo that resets the end popup, card position and coin counter on InitView
 * and exposes signals for the card tweens and FTUE completion. It drives the card in and out with
 * LeanTween, shows a staggered fanfare, and runs a coin fly animation toward a target picked per
 * device.
 */
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
	public class MetaBingoView : VBSceneView
	{
		public MetaBingoCardView card;
		public GameObject metaGameEndPopup;
		public MetaGameObjectRefs metaGameObjectRefs;
		[SerializeField] private MetaBingoReferenceCache _assets;
		internal MetaBingoReferenceCache AssetList => _assets;

		public RectTransform coinAnimStartPos, coinAnimTargetPosPhone, coinAnimTargetPosTablet, cardTargetPos, cardStartPos;
		public Vector3 cardInitPos;

		public Text coinUpdateCounter;
		public GameObject coin;
		public Signal onCardMoveOut, onCardMoveIn, processMetaBingoOnFTUEComplete;
		public List<GameObject> fanfare;
		private Button _backToMainGame = null;
		private RectTransform _coinAnimTargetPos = null;
		public override bool InitView()
		{
			base.InitView();
			_backToMainGame = metaGameObjectRefs.GetBackToBingoBtn();
			onCardMoveOut = new Signal();
			onCardMoveIn = new Signal();
			processMetaBingoOnFTUEComplete = new Signal();

			metaGameEndPopup.SetActive(false);
			// The start position is written to the card and stored in cardInitPos, which
			// MoveCardIn later tweens back to.
			cardInitPos = card.GetComponent<RectTransform>().localPosition = cardStartPos.localPosition;
			card.Init();
			coinUpdateCounter.gameObject.SetActive(false);

			return true;
		}

		/// <summary>
		/// _coinAnimTargetPos stays null until this runs, so call it before PlayCoinAnimation.
		/// </summary>
		public void InitDeviceSpecificCmpts(bool isPhone)
		{
			if (isPhone)
				_coinAnimTargetPos = coinAnimTargetPosPhone;
			else
				_coinAnimTargetPos = coinAnimTargetPosTablet;
		}

		public void PlayFanFare()
		{
			StartCoroutine(PlayCompletionFanFare());
		}

		/// <summary>
		/// The delay is a running sum, so each wait is longer than the one before: with random
		/// steps 0.2 and 0.15, the first item appears after 0.2 s and the second 0.35 s later.
		/// </summary>
		IEnumerator PlayCompletionFanFare()
		{
			float delay = 0f;
			for (int i = 0; i < fanfare.Count; i++)
			{
				delay += Random.Range(0.1f, 0.3f);
				yield return new WaitForSeconds(delay);
				fanfare[i].SetActive(true);
			}
		}

		public void OnMetaGameFTUEComplete()
		{
			processMetaBingoOnFTUEComplete.Dispatch();
		}

		public void EnableBackToBingoBtn(bool val)
		{
			_backToMainGame.gameObject.SetActive(val);
		}

		public void PlayCoinAnimation(int amount)
		{
			coinUpdateCounter.gameObject.SetActive(true);
			// With the group format, 12345 becomes "+12,345 Tokens".
			string coinCountStr = string.Format("{0:#,##0}", amount);
			coinUpdateCounter.text = "+" + coinCountStr + " Tokens";

			CoinAnimator.CoinCountRunnerWithFlyAnim((ulong)amount, (ulong)amount, null, coin, coinAnimStartPos.transform, _coinAnimTargetPos.transform, null, 1, .25f);
		}

		/// <summary>
		/// Waits 2 seconds, hides the counter, then starts the move-out tween.
		/// </summary>
		IEnumerator PlayCardMoveOutAnim()
		{
			yield return new WaitForSeconds(2f);

			coinUpdateCounter.gameObject.SetActive(false);
			MoveCardOut();
		}

		public void MoveCardOut()
		{
			// When the one-second linear tween ends, OnCardViewMoveOut hides the counter and
			// dispatches onCardMoveOut.
			LeanTween.moveLocal(card.gameObject, cardTargetPos.transform.localPosition, 1).
			setEase(LeanTweenType.linear).onComplete = OnCardViewMoveOut;
		}

		public void MoveCardIn()
		{
			LeanTween.moveLocal(card.gameObject, cardInitPos, 1).
			setEase(LeanTweenType.linear).onComplete = OnCardViewMoveIn;
		}

		void OnCardViewMoveIn()
		{
			onCardMoveIn.Dispatch();
		}

		void OnCardViewMoveOut()
		{
			coinUpdateCounter.gameObject.SetActive(false);
			onCardMoveOut.Dispatch();
		}

		public void ShowMetaGameEndPopup(bool val) => metaGameEndPopup.SetActive(val);

		/// <summary>
		/// Closing the end popup also sends the card out, which ends with onCardMoveOut.
		/// </summary>
		public void OnCloseMetaGameEndPopup()
		{
			ShowMetaGameEndPopup(false);
			MoveCardOut();
		}
	}
}
