/*
 * Drives the on-screen balloon minigame for one GiftBox in two pick stages, a prize stage and then
 * a multiplier stage. Play starts PlayBalloonGame, which waits on _stageNum while
 * Event_BalloonClicked, raised through EventManagerTyped, reveals the picked value and advances
 * the stage. Between stages the missed values are revealed and the balloons are reset and
 * resubscribed. After stage two the payout counts up, minigameComplete turns true and Reset clears
 * the view. The shared BonusGameView.busy flag blocks further picks from a click until the next
 * stage is ready.
 */
using System.Collections;
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;
namespace JackpotBoogie
{
	public class BalloonGameView : MonoBehaviour
	{
		public BonusGameItemView[] balloonViews;
		public EasyFontTextMesh winningsTxt;
		public EasyFontTextMesh baseWinningsTxt;
		public EasyFontTextMesh multiplierWinningsTxt;
		public GameObject instructionsView;
		public GameObject resultsView;
		public GameObject balloonPanel;
		public DialogSwitcher dialogSwitcher;
		public AudioClip balloonPopSound;

		private CountUpNumbers _winningsCounter;
		private bool _minigameComplete;
		private bool _starPanelOpen;
		private bool _stage1Complete;
		/// <summary>
		/// 1 while waiting for the prize pick, 2 while waiting for the multiplier pick, 3 once both
		/// are made.
		/// </summary>
		private int _stageNum;
		private BonusGameItemView _selectedItem;
		private GiftBox _giftBox;
		/// <summary>
		/// Index into _giftBox.missedValues; it carries on across both stages and is only zeroed in
		/// Reset.
		/// </summary>
		private int _missedCounter;
		private Animator _stageAnimator;
		private Animator _balloonAnimator;
		private BonusGameView _bonusGameView;

		private IAudioSources _audioSources;

		[Inject]
		public void Init(IAudioSources audioSources)
		{
			_audioSources = audioSources;
		}

		/// <summary>
		/// Reset needs the sibling components fetched above, since it clears the counter and the
		/// BonusGameView busy flag.
		/// </summary>
		private void Start()
		{
			_bonusGameView = gameObject.GetComponent<BonusGameView>();
			_winningsCounter = gameObject.GetComponent<CountUpNumbers>();
			_stageAnimator = gameObject.GetComponent<Animator>();
			_balloonAnimator = balloonPanel.GetComponent<Animator>();
			Reset();
		}

		/// <summary>
		/// The gift box must be set before the coroutine reads it; Reset later sets it back to
		/// null.
		/// </summary>
		public void Play(GiftBox giftBox)
		{
			HideClickables();
			if (_stageAnimator != null)
				_stageAnimator.SetTrigger("BUILD");

			_minigameComplete = false;
			_giftBox = giftBox;
			StartCoroutine(PlayBalloonGame());
		}

		public bool minigameComplete
		{
			get{ return _minigameComplete;}
		}

		private System.Collections.IEnumerator PlayBalloonGame()
		{
			_stageNum = 1;

			yield return new WaitForSeconds(1.0f);

			_balloonAnimator.SetTrigger("ENTER");

			// The click handler unsubscribes itself after one pick, so each stage accepts a single
			// balloon; ResetStage subscribes it again for stage two.
			EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.BalloonSelected, Event_BalloonClicked);
			EventManagerTyped.Subscribe<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel, Event_ShowStarPanel);

			EnableBalloonViews(true);
			ShowClickables();
			dialogSwitcher.AdvanceDialog();

			// Polls once per frame until Event_BalloonClicked moves _stageNum past 1.
			while (_stageNum == 1)
			{
				yield return null;
			}

			if (_giftBox.isSpeedRun)
				yield return new WaitForSeconds(0.2f);
			else
				yield return new WaitForSeconds(1.0f);

			yield return StartCoroutine(DisplayMissedResults());

			_balloonAnimator.SetTrigger("EXIT");

			yield return new WaitForSeconds(1.0f);

			// Clears the balloons, re-enables them and lifts the busy flag so the second pick can
			// happen.
			ResetStage();
			dialogSwitcher.AdvanceDialog();

			_balloonAnimator.SetTrigger("ENTER");

			while (_stageNum == 2)
			{
				yield return null;
			}

			if (_giftBox.isSpeedRun)
				yield return new WaitForSeconds(0.2f);
			else
				yield return new WaitForSeconds(1.5f);

			// Missed multipliers are shown before the payout screen, then CompleteGame waits and
			// resets.
			yield return StartCoroutine(DisplayMissedResults());
			yield return StartCoroutine(DisplayResults());
			yield return StartCoroutine(CompleteGame());
		}

		/// <summary>
		/// Toggles: the first event disables the balloons while the star panel is open, and the
		/// next one re-enables them.
		/// </summary>
		private void Event_ShowStarPanel()
		{
			if (_starPanelOpen)
				EnableBalloonViews(true);
			else
				EnableBalloonViews(false);
			_starPanelOpen = !_starPanelOpen;
		}

		private void Event_BalloonClicked (BonusGameItemView view)
		{
			// Set first so BonusGameItemView.OnPress ignores other balloons until ResetStage or
			// Reset clears it.
			_bonusGameView.busy = true;
			_selectedItem = view;
			_audioSources.SoundEffects.PlayOneShot(balloonPopSound);
			dialogSwitcher.StopAudio();
			if (_stageNum == 1)
			{
				// A zero prize leaves the balloon and base winnings texts as they were.
				if (_giftBox.values[0] != 0)
				{
					view.displayTxt.Text = StringUtils.FormatNumberString(_giftBox.values[0],true,3);
					baseWinningsTxt.Text = StringUtils.FormatNumberString(_giftBox.values[0],true,8);
				}
			}
			else if (_stageNum == 2)
			{
				view.displayTxt.Text = string.Format("{0:n0}",_giftBox.multiplier) + "x";
				multiplierWinningsTxt.Text = string.Format("{0:n0}",_giftBox.multiplier) + " x";
				instructionsView.SetActive(false);
			}

			EnableBalloonViews(false);
			// Advancing the stage releases the matching wait loop in PlayBalloonGame.
			_stageNum++;

			EventManagerTyped.Unsubscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.BalloonSelected, Event_BalloonClicked);
		}

		private IEnumerator DisplayMissedResults()
		{
			for (var i = 0; i < balloonViews.Length; i++)
			{
				if (balloonViews[i] != _selectedItem)
				{
					// The click has already advanced _stageNum, so 2 here means stage one just
					// finished and misses show as bet-scaled amounts; after stage two they show as
					// multipliers with an x.
					if (_stageNum - 1 == 1)
					{
						balloonViews[i].displayTxt.FontColorTop = new Color(0.62f, 0.62f, 0.62f);
						balloonViews[i].displayTxt.FontColorBottom = new Color(0.62f, 0.62f, 0.62f);
						balloonViews[i].displayTxt.OutlineColor = Color.black;
						balloonViews[i].displayTxt.Text = StringUtils.FormatNumberString(_giftBox.missedValues[_missedCounter],true,3);
					}
					else
					{
						balloonViews[i].displayTxt.FontColorTop = new Color(0.62f, 0.62f, 0.62f);
						balloonViews[i].displayTxt.FontColorBottom = new Color(0.62f, 0.62f, 0.62f);
						balloonViews[i].displayTxt.OutlineColor = Color.black;
						balloonViews[i].displayTxt.Text = _giftBox.missedValues[_missedCounter] + "x";
					}
					// Only unpicked balloons consume a missed value, so each stage uses one entry
					// per other balloon.
					_missedCounter++;
				}
			}
			if (_giftBox.isSpeedRun)
				yield return new WaitForSeconds(0.5f);
			else
				yield return new WaitForSeconds(2.0f);
		}

		private IEnumerator DisplayResults()
		{
			balloonPanel.SetActive(false);
			resultsView.SetActive(true);
			// Counts up from zero, since Reset zeroed the counter's running value.
			_winningsCounter.UpdateField(_giftBox.payout, true);
			yield return null;
		}

		private IEnumerator CompleteGame()
		{
			if (_giftBox.isSpeedRun)
				yield return new WaitForSeconds(0.5f);
			else
				yield return new WaitForSeconds(4.0f);

			_minigameComplete = true;
			// Reset also nulls _giftBox and unsubscribes the star panel handler, leaving the view
			// ready for the next Play.
			Reset();
		}

		private void EnableBalloonViews(bool value)
		{
			for (var i = 0; i < balloonViews.Length; i++)
			{
				balloonViews[i].isReady = value;
			}
		}

		private void HideClickables()
		{
			for (var i = 0; i < balloonViews.Length; i++)
			{
				balloonViews[i].gameObject.SetActive(false);
			}
		}

		private void ShowClickables()
		{
			for (var i = 0; i < balloonViews.Length; i++)
			{
				balloonViews[i].gameObject.SetActive(true);
			}
		}

		private void ResetStage()
		{
			for (var i = 0; i < balloonViews.Length; i++)
			{
				balloonViews[i].Reset();
			}
			EnableBalloonViews(true);
			// Re-subscribes the click handler that Event_BalloonClicked removed after the
			// stage-one pick.
			EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.BalloonSelected, Event_BalloonClicked);
			_bonusGameView.busy = false;
		}

		private void Reset()
		{
			_winningsCounter.Reset();
			winningsTxt.Text = "";
			baseWinningsTxt.Text = "";
			multiplierWinningsTxt.Text = "";
			_missedCounter = 0;
			_giftBox = null;
			_starPanelOpen = false;
			dialogSwitcher.Reset();
			instructionsView.SetActive(true);
			resultsView.SetActive(false);
			balloonPanel.SetActive(true);
			for (var i = 0; i < balloonViews.Length; i++)
			{
				// Item Reset sets isReady to false, so balloons stay unclickable until
				// EnableBalloonViews(true).
				balloonViews[i].Reset();
			}
			// Paired with the subscription in PlayBalloonGame; the balloon-click handler is
			// removed by the click itself instead.
			EventManagerTyped.Unsubscribe<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel, Event_ShowStarPanel);
			_bonusGameView.busy = false;
		}
	}
}
