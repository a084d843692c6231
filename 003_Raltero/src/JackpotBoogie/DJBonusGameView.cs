/*
 * Runs a three-round pick-a-record minigame for one GiftBox. Play stores the box and starts
 * PlayDJGame, which waits on a stage counter that only Event_RecordClicked advances. Each pick
 * reveals that round's value on the chosen record, and DisplayMissedResults fills the other
 * records from the box's missedValues. The panel then animates out, and ResetStage re-arms the
 * records and resubscribes for the next pick. After round three the payout is counted up,
 * minigameComplete turns true and Reset clears the view. Start must run before Play, because Reset
 * and the click handler use the components it caches.
 */
using System.Collections;
using UnityEngine;
using Raltero.Slots.Audio;
using Zenject;

namespace JackpotBoogie
{
    public class DJBonusGameView : MonoBehaviour
    {
        /// <summary>
        /// Pickable records. In each round, every record other than the selected one takes one
        /// missedValues entry. If the selected record is in this array, a full game therefore needs
        /// (Length - 1) × 3 missed values, for example 9 with four records.
        /// </summary>
        public BonusGameItemView[] recordViews;

        public EasyFontTextMesh winningsTxt;

        /// <summary>
        /// Per-round labels indexed 0 to 2. Reset and the click handler address all three slots, so
        /// the array needs at least three. A slot may hold a destroyed or missing object, which the
        /// Unity bool conversion checks before each write.
        /// </summary>
        public EasyFontTextMesh[] roundTokenTxts;

        public GameObject resultsView;

        public GameObject instructionsView;

        public GameObject recordPanel;

        public DialogSwitcher dialogSwitcher;

        public AudioClip recordScratchSound;

        public AudioClip recordSound;

        private bool _minigameComplete;

        /// <summary>
        /// Flipped by each ShowStarPanel event. While it is false, the next event disables picking.
        /// </summary>
        private bool _starPanelOpen;

        /// <summary>
        /// Round counter, set to 1 by PlayDJGame and incremented only by Event_RecordClicked.
        /// PlayDJGame waits while it equals the current round, and it reaches 4 after the last
        /// pick.
        /// </summary>
        private int _stageNum;

        /// <summary>
        /// Index into _giftBox.missedValues that keeps growing across all three rounds. Only Reset
        /// sets it back to 0.
        /// </summary>
        private int _missedCounter;

        private BonusGameItemView _selectedItem;

        private CountUpNumbers _winningsCounter;

        private GiftBox _giftBox;

        private Animator _stageAnimator;

        private Animator _recordAnimator;

        private BonusGameView _bonusGameView;

        private IAudioSources _audioSources;

        /// <summary>
        /// Called by Zenject injection. It supplies the audio sources used for the pick sounds.
        /// </summary>
        [Inject]
        public void Init(IAudioSources audioSources)
        {
            _audioSources = audioSources;
        }

        /// <summary>
        /// Caches components from this object and from the record panel, then puts the view in its
        /// idle state. _recordAnimator is used without a null check, unlike _stageAnimator, so
        /// recordPanel needs an Animator.
        /// </summary>
        public void Start()
        {
            _bonusGameView = gameObject.GetComponent<BonusGameView>();
            _winningsCounter = gameObject.GetComponent<CountUpNumbers>();
            _stageAnimator = gameObject.GetComponent<Animator>();
            _recordAnimator = recordPanel.GetComponent<Animator>();
            Reset();
        }

        /// <summary>
        /// The box needs at least three values for the labels to be written, and enough
        /// missedValues for every unpicked record in all three rounds.
        /// </summary>
        public void Play(GiftBox giftBox)
        {
            _minigameComplete = false;
            _giftBox = giftBox;
            StartCoroutine(PlayDJGame());
        }

        public bool minigameComplete
        {
            get
            {
                return _minigameComplete;
            }
        }

        /// <summary>
        /// Plays the three rounds in sequence. Each while loop yields one frame at a time until a
        /// pick bumps _stageNum. The speed-run flag shortens the pause before the misses are shown
        /// from 1 s to 0.2 s.
        /// </summary>
        private IEnumerator PlayDJGame()
        {
            if (_stageAnimator != null)
            {
                _stageAnimator.SetTrigger("BUILD");
            }
            _stageNum = 1;
            // The click handler unsubscribes itself after one pick, so each round accepts exactly
            // one record. ResetStage subscribes it again for the next round.
            EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.DJSelected, Event_RecordClicked);
            // This subscription lasts for the whole game. Only Reset removes it.
            EventManagerTyped.Subscribe<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel, Event_ShowStarPanel);
            EnableRecordViews(true);
            dialogSwitcher.AdvanceDialog();
            while (_stageNum == 1)
            {
                yield return null;
            }
            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            yield return StartCoroutine(DisplayMissedResults());
            yield return new WaitForSeconds(1f);
            // Between rounds the panel exits, the records are cleared and re-armed while hidden,
            // the next dialog appears, and the panel enters again.
            _recordAnimator.SetTrigger("EXIT");
            yield return new WaitForSeconds(1f);
            ResetStage();
            dialogSwitcher.AdvanceDialog();
            yield return new WaitForSeconds(0.5f);
            _recordAnimator.SetTrigger("ENTER");
            while (_stageNum == 2)
            {
                yield return null;
            }
            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            yield return StartCoroutine(DisplayMissedResults());
            yield return new WaitForSeconds(1f);
            _recordAnimator.SetTrigger("EXIT");
            yield return new WaitForSeconds(1f);
            ResetStage();
            dialogSwitcher.AdvanceDialog();
            yield return new WaitForSeconds(0.5f);
            _recordAnimator.SetTrigger("ENTER");
            while (_stageNum == 3)
            {
                yield return null;
            }
            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            yield return StartCoroutine(DisplayMissedResults());
            yield return new WaitForSeconds(1f);
            _recordAnimator.SetTrigger("EXIT");
            // The last round skips ResetStage and goes straight to the payout screen.
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(DisplayResults());
            yield return StartCoroutine(CompleteGame());
        }

        /// <summary>
        /// Works as an open/close toggle. The first event after Reset disables picking while the
        /// panel opens, the next event re-enables it, and the pattern alternates from there.
        /// </summary>
        private void Event_ShowStarPanel()
        {
            if (_starPanelOpen)
            {
                EnableRecordViews(true);
            }
            else
            {
                EnableRecordViews(false);
            }
            _starPanelOpen = !_starPanelOpen;
        }

        private void Event_RecordClicked(BonusGameItemView view)
        {
            // Stays busy until ResetStage or Reset clears it.
            _bonusGameView.busy = true;
            _selectedItem = view;
            // _stageNum is 1-based, so round 1 reads values[0]. A zero value plays the scratch
            // sound and any other value plays the normal record sound.
            if (_giftBox.values[_stageNum - 1] == 0)
            {
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(recordScratchSound);
            }
            else
            {
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(recordSound);
            }
            if (_stageNum == 1)
            {
                // Labels are written only when the box holds at least three values. With fewer,
                // the pick still advances the round but shows no number.
                if (_giftBox.values.Count >= 3)
                {
                    // The record gets the short form from FormatNumberString. The round token gets
                    // the full number with group separators from {0:n0}; for example, 12500
                    // becomes "12,500" under an en-US culture.
                    view.displayTxt.Text = StringUtils.FormatNumberString(_giftBox.values[0], true, 4);
                    if ((bool)roundTokenTxts[0])
                    {
                        roundTokenTxts[0].Text = string.Format("{0:n0}", _giftBox.values[0]);
                    }
                }
            }
            else if (_stageNum == 2)
            {
                if (_giftBox.values.Count >= 3)
                {
                    view.displayTxt.Text = StringUtils.FormatNumberString(_giftBox.values[1], true, 4);
                    if ((bool)roundTokenTxts[1])
                    {
                        roundTokenTxts[1].Text = string.Format("{0:n0}", _giftBox.values[1]);
                    }
                }
            }
            else if (_stageNum == 3)
            {
                if (_giftBox.values.Count >= 3)
                {
                    view.displayTxt.Text = StringUtils.FormatNumberString(_giftBox.values[2], true, 4);
                    if ((bool)roundTokenTxts[2])
                    {
                        roundTokenTxts[2].Text = string.Format("{0:n0}", _giftBox.values[2]);
                    }
                }
                // The instructions are hidden on the final pick.
                instructionsView.SetActive(false);
            }
            // Locks every record so further clicks are ignored, then bumps the round. That bump
            // releases PlayDJGame's wait loop.
            EnableRecordViews(false);
            _stageNum++;
            EventManagerTyped.Unsubscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.DJSelected, Event_RecordClicked);
        }

        /// <summary>
        /// Disables and greys out every record except the picked one, and writes the next missed
        /// value on each. The pause afterwards is 0.5 s in a speed run and 1.5 s otherwise.
        /// </summary>
        private IEnumerator DisplayMissedResults()
        {
            for (int a = 0; a < recordViews.Length; a++)
            {
                if (recordViews[a] != _selectedItem)
                {
                    recordViews[a].Disable();
                    recordViews[a].displayTxt.FontColorTop = new Color(0.62f, 0.62f, 0.62f);
                    recordViews[a].displayTxt.FontColorBottom = new Color(0.62f, 0.62f, 0.62f);
                    recordViews[a].displayTxt.OutlineColor = Color.black;
                    recordViews[a].displayTxt.Text = StringUtils.FormatNumberString(_giftBox.missedValues[_missedCounter], true, 4);
                    _missedCounter++;
                }
            }
            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(1.5f);
            }
        }

        /// <summary>
        /// Hides the records, then starts counting the winnings up to the box's payout and shows
        /// the results view.
        /// </summary>
        private IEnumerator DisplayResults()
        {
            recordPanel.SetActive(false);
            _winningsCounter.UpdateField(_giftBox.payout, true);
            resultsView.SetActive(true);
            yield return null;
        }

        /// <summary>
        /// Keeps the results on screen for 0.5 s in a speed run and 4 s otherwise. It then sets the
        /// completion flag before Reset nulls _giftBox.
        /// </summary>
        private IEnumerator CompleteGame()
        {
            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(4f);
            }
            _minigameComplete = true;
            Reset();
        }

        private void EnableRecordViews(bool value)
        {
            for (int a = 0; a < recordViews.Length; a++)
            {
                recordViews[a].isReady = value;
            }
        }

        /// <summary>
        /// Prepares the next round: it clears every record, makes them pickable, resubscribes the
        /// click handler and releases the busy flag set by the previous pick.
        /// </summary>
        private void ResetStage()
        {
            for (int a = 0; a < recordViews.Length; a++)
            {
                recordViews[a].Reset();
            }
            EnableRecordViews(true);
            EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.DJSelected, Event_RecordClicked);
            _bonusGameView.busy = false;
        }

        /// <summary>
        /// Puts the view in its idle state, both from Start and after a finished game. Besides
        /// resetting the records, it clears the labels, the missed-value index and the gift box
        /// reference, and detaches the star-panel handler.
        /// </summary>
        private void Reset()
        {
            for (int a = 0; a < recordViews.Length; a++)
            {
                recordViews[a].Reset();
            }
            winningsTxt.Text = "";
            if ((bool)roundTokenTxts[0])
            {
                roundTokenTxts[0].Text = "";
            }
            if ((bool)roundTokenTxts[1])
            {
                roundTokenTxts[1].Text = "";
            }
            if ((bool)roundTokenTxts[2])
            {
                roundTokenTxts[2].Text = "";
            }
            _missedCounter = 0;
            _giftBox = null;
            _bonusGameView.busy = false;
            _starPanelOpen = false;
            _winningsCounter.Reset();
            dialogSwitcher.Reset();
            instructionsView.SetActive(true);
            resultsView.SetActive(false);
            recordPanel.SetActive(true);
            EventManagerTyped.Unsubscribe<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel, Event_ShowStarPanel);
        }
    }
}
