/*
 * Paged paytable view driven by events from an injected paytable presentation model: show, close,
 * page forward and page back. On the first show it fills the pay text fields from the model's
 * paytable info. It then activates itself, resets to the first page and can play an open sound,
 * switch keypad mode and fire an open animator trigger. Paging stops at the ends, or wraps around
 * when cyclePages is set, and each page change refreshes the arrows and an "n / total" progress
 * label. Closing sets an animator trigger when one is configured and otherwise deactivates
 * immediately.
 */
namespace Raltero.Slots.StarsAndSevens
{
	using Audio;
	using GameFeatures.Paytable;
	using Raltero.Slots.Keypad;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using Zenject;

	public class SSPaytableView : MonoBehaviour
	{
		/// <summary>
		/// Serialized mapping from a symbol id to the text fields that show its pay for each match
		/// count.
		/// </summary>
		[Serializable]
		public class PaytableViewSymbol
		{
			public string Id;
			public List<PaytableViewPayTexts> texts;
		}

		[Serializable]
		public class PaytableViewPayTexts
		{
			/// <summary>
			/// Match count whose pay this field shows; used as the lookup key into the model's info
			/// for that symbol.
			/// </summary>
			public int amount;
			public TextFieldWrapper pay;
		}

		[SerializeField]
		private List<GameObject> pages;

		[SerializeField]
		private GameObject arrowLeft;

		[SerializeField]
		private GameObject arrowRight;

		[SerializeField]
		private bool cyclePages;

		[SerializeField]
		private bool playOpenPlayTableSFX;

		[SerializeField]
		private TextFieldWrapper progressText;

		[SerializeField]
		private List<PaytableViewSymbol> _paytableViewSymbols;
		/// <summary>
		/// Zero-based index into pages, reset to 0 on every show.
		/// </summary>
		private int currentPageIndex;
		private IAudioSource audioSource;
		private IAudioClipModel audioModel;
		private GameObject currentPageInstance;
		private IPaytablePM _pm;
		/// <summary>
		/// Set after a fill so that later shows skip repopulating.
		/// </summary>
		private bool populated;

		private IGlobalKeypadExecutor _globalKeypadExecutor;

		[SerializeField]
		string keypadModeOnOpen;

		[SerializeField]
		string keypadModeOnClose;

		[SerializeField]
		Animator animator;

		[SerializeField]
		string animationTriggerOpen;

		[SerializeField]
		string animationTriggerClose;

		/// <summary>
		/// The keypad executor is optional; when it is absent, keypad mode switching on open and
		/// close is skipped.
		/// </summary>
		[Inject]
		public void Init(IPaytablePM pm, IAudioClipModel audioModel, IAudioSources audioSources, [InjectOptional] IGlobalKeypadExecutor globalKeypadExecutor = null)
		{
			audioSource = audioSources.SoundEffects;
			this.audioModel = audioModel;
			_globalKeypadExecutor = globalKeypadExecutor;

			_pm = pm;
			pm.OnShowPaytableRequested += ShowPaytable;
			pm.OnClosePaytableRequested += ClosePaytableAnimated;
			pm.OnPageBackwardRequested += PageBackward;
			pm.OnPageForwardRequested += PageForward;
			currentPageIndex = 0;
		}

		private void PopulateTextFieldsWithInfo(Dictionary<string, List<PaytableSymbolVO>> paytableInfo)
		{
			// Returns without setting populated only when both sides are empty, so the fill is
			// retried on the next show; if only the view list is empty, populated becomes true
			// with nothing written.
			if (_paytableViewSymbols.Count == 0 && paytableInfo.Count == 0) { return; }

			// ToDictionary throws on a duplicate symbol id or a duplicate amount, whether in the
			// serialized list or in the model data.
			var symbols = _paytableViewSymbols.ToDictionary(x => x.Id,	x => x.texts.ToDictionary(y => y.amount, y => y.pay));
			var info = paytableInfo.ToDictionary(x => x.Key, x => x.Value.ToDictionary(y => y.Amount, y => y.Pay));

			// Only symbols configured in the view are checked; extra symbols in the model are
			// ignored, but a configured symbol or amount missing from the model throws.
			foreach (KeyValuePair<string, Dictionary<int, TextFieldWrapper>> symbol in symbols)
			{
				if (!info.ContainsKey(symbol.Key))
				{
					throw new Exception("The paytable info does not contain info for symbol: " + symbol.Key);
				}

				foreach (KeyValuePair<int, TextFieldWrapper> payText in symbol.Value)
				{
					if (!info[symbol.Key].ContainsKey(payText.Key))
					{
						throw new Exception("The paytable info does not contain info in symbol: " + symbol.Key + " for the amount: " + payText.Key);
					}

					int pay = info[symbol.Key][payText.Key];

					// Example: symbol "A" with amount 3 and a model pay of 50 sets that field's
					// text to "50".
					payText.Value.text = pay.ToString();
				}
			}

			populated = true;
		}

		private void ShowPaytable()
		{
			if (!populated)
			{
				PopulateTextFieldsWithInfo(_pm.GetPaytableInfo());
			}

			// Activated before paging and before StartCoroutine, because Unity cannot start a
			// coroutine on an inactive object.
			gameObject.SetActive(true);
			currentPageIndex = 0;
			ShowCurrentPage();
			if (playOpenPlayTableSFX)
			{
				StartCoroutine(PlayOpenSFX());
			}

			if (_globalKeypadExecutor != null && !String.IsNullOrEmpty(keypadModeOnOpen))
			{
				_globalKeypadExecutor.SetMode(keypadModeOnOpen);
			}

			if (animator != null && !String.IsNullOrEmpty(animationTriggerOpen))
			{
				animator.SetTrigger(animationTriggerOpen);
			}
		}

		private IEnumerator PlayOpenSFX()
		{
			yield return new WaitForEndOfFrame();
			// The clip is looked up by the enum value's name.
			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableOpenButtonTouched.ToString()));
		}

		private void ClosePaytable()
		{
			gameObject.SetActive(false);

			if (_globalKeypadExecutor != null && !String.IsNullOrEmpty(keypadModeOnClose))
			{
				_globalKeypadExecutor.SetMode(keypadModeOnClose);
			}
		}

		private void ClosePaytableAnimated()
		{
			// Without an animator or close trigger it closes at once; otherwise this method only
			// sets the trigger and neither deactivates the object nor changes keypad mode itself.
			if (animator == null || String.IsNullOrEmpty(animationTriggerClose))
			{
				ClosePaytable();
				return;
			}

			animator.SetTrigger(animationTriggerClose);
		}

		private void PageForward()
		{
			if (ShouldMovePageForward())
			{
				// Wraps to 0 past the last page; with 3 pages, index 2 becomes 0. Without
				// cyclePages the guard stops at the last page, so the wrap is reached only when
				// cycling.
				currentPageIndex = 
					currentPageIndex + 1  > pages.Count - 1 ? 
						0 : 
						currentPageIndex + 1;
				
				ShowCurrentPage();

				audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableForward.ToString()));
			}
		}

		private void PageBackward()
		{
			if (ShouldMovePageBackward())
			{
				// With 3 pages, index 0 becomes 2; as with forward paging, this wrap is reachable
				// only when cyclePages is set.
				currentPageIndex =
					currentPageIndex - 1 < 0 ?
						pages.Count - 1 :
						currentPageIndex - 1;

				ShowCurrentPage();

				audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableBackward.ToString()));
			}
		}


		private void ShowCurrentPage()
		{
			foreach (GameObject page in pages)
			{
				// Exactly one page is active when the index is in range; a page listed twice is
				// active only when the index points at its first entry.
				page.SetActive(currentPageIndex == pages.IndexOf(page));
			}

			if (arrowLeft != null)
			{
				arrowLeft.SetActive(ShouldShowLeftArrow());
			}

			if (arrowRight != null)
			{
				arrowRight.SetActive(ShouldShowRightArrow());
			}
			if (progressText != null)
			{
				// Shown one-based: index 1 of 4 pages reads "2 / 4".
				progressText.text = String.Format("{0} / {1}", currentPageIndex + 1, pages.Count);
			}
		}


		/// <summary>
		/// Returns to the first page without going through show, so population, sound, keypad and
		/// animator steps are skipped.
		/// </summary>
		public void ResetPaytBlePagePage()
		{
			currentPageIndex = 0;
			ShowCurrentPage();
		}

		/// <summary>
		/// With cyclePages on, both arrows always show and paging is never blocked; otherwise these
		/// four checks follow the first and last page bounds.
		/// </summary>
		private bool ShouldShowLeftArrow()
		{
			return cyclePages ? cyclePages : currentPageIndex > 0;
		}

		private bool ShouldShowRightArrow()
		{
			return cyclePages ? cyclePages : currentPageIndex < pages.Count - 1;
		}

		private bool ShouldMovePageForward()
		{
			return cyclePages ? cyclePages : currentPageIndex < pages.Count - 1;
		}

		private bool ShouldMovePageBackward()
		{
			return cyclePages ? cyclePages : currentPageIndex > 0;
		}
	}
}
