/*
 * Runs the pick-one-gift party foul minigame on screen for a GiftBox. Play triggers the BUILD
 * animation and starts a coroutine that opens item selection and polls each frame until
 * Event_ItemClicked records a pick. It then reveals the missed values, updates winnings for a
 * FOUL, and waits before flagging minigameComplete and calling Reset. Selection and star-panel
 * toggling arrive as typed events; the selection handler unsubscribes itself after one pick, and
 * Reset drops the star-panel subscription. Each timing has a normal and a shorter speed-run
 * version, chosen by the box's isSpeedRun flag.
 */
using System.Collections;
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    public class PartyFoulBonusGameView : MonoBehaviour
    {
        public BonusGameItemView[] giftViews;
        public EasyFontTextMesh winningsTxt;
        public GameObject partySaverIcon;
        public Transform resultsTransform;
        public GameObject instructionsView;
        public DialogSwitcher dialogSwitcher;
        public AudioClip partySaverSound;
        public AudioClip numberStingerSound;
        private const float WAIT_START_RESULT_NORMAL = 1f;
        private const float WAIT_START_RESULT_FAST = 0.2f;
        private const float WAIT_DISPLAY_NORMAL = 2f;
        private const float WAIT_DISPLAY_FAST = 0.5f;
        private const float WAIT_COMPLETED_NORMAL_FOUL = 3.5f;
        private const float WAIT_COMPLETED_FAST_FOUL = 0.5f;
        private const float WAIT_COMPLETED_NORMAL = 2f;
        private const float WAIT_COMPLETED_FAST = 0.2f;
        private const string BUILD = "BUILD";
        private const string CHOSEN = "CHOSEN";
        private GiftBox _giftBox;
        private bool _minigameComplete;
        private bool _selectionComplete;
        /// <summary>
        /// Tracks whether the star panel is showing; each ShowStarPanel event flips it and Reset
        /// clears it.
        /// </summary>
        private bool _starPanelOpen;
        private BonusGameItemView _selectedItem;
        /// <summary>
        /// Position in _giftBox.missedValues of the next value to reveal; Reset sets it to 0.
        /// </summary>
        private int _missedCounter;
        private Animator _animator;
        private BonusGameView _bonusGameView;
        private CountUpNumbers _winningsCounter;
        private IAudioSources _audioSources;

        [Inject]
        public void Init(IAudioSources audioSources)
        {
            _audioSources = audioSources;
        }
        
        public void Start()
        {
            _bonusGameView = gameObject.GetComponent<BonusGameView>();
            _animator = gameObject.GetComponent<Animator>();
            _winningsCounter = gameObject.GetComponent<CountUpNumbers>();
            // Reset runs only after the components are fetched, because it calls into
            // _winningsCounter and _bonusGameView.
            Reset();
        }

        public void Play(GiftBox giftBox)
        {
            if (_animator != null)
            {
                _animator.SetTrigger(BUILD);
            }

            _selectionComplete = false;
            _minigameComplete = false;
            _giftBox = giftBox;
            
            StartCoroutine(PlayPartyFoulGame());
        }

        /// <summary>
        /// Polled from outside; stays true after Reset until the next Play clears it.
        /// </summary>
        public bool minigameComplete
        {
            get { return _minigameComplete; }
        }
        
        private IEnumerator PlayPartyFoulGame()
        {
            dialogSwitcher.AdvanceDialog();
            EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.FoulItemSelected, Event_ItemClicked);
            EventManagerTyped.Subscribe<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel, Event_ShowStarPanel);
            EnableGiftViews(true);
            
            while(!_selectionComplete)
            {    
                yield return null;
            }

            // Pause between the pick and the reveal: 0.2 s in a speed run, otherwise 1 s.
            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(WAIT_START_RESULT_FAST);
            }
            else
            {
                yield return new WaitForSeconds(WAIT_START_RESULT_NORMAL);
            }
            
            yield return StartCoroutine(DisplayMissedResults());
            yield return StartCoroutine(DisplayResults());
            yield return StartCoroutine(CompleteGame());
        }
     
        private void Event_ShowStarPanel()
        {
            // Re-enables the gift views when the panel was open and disables them when it opens;
            // the flag flips after the check.
            if (_starPanelOpen)
            {
                EnableGiftViews(true);
            }
            else
            {
                EnableGiftViews(false);
            }
                
            _starPanelOpen = !_starPanelOpen;
        }

        private void Event_ItemClicked(BonusGameItemView view)
        {
            if (_animator != null)
            {
                _animator.SetTrigger(CHOSEN);
            }
                
            // Marks the shared BonusGameView busy until Reset clears it.
            _bonusGameView.busy = true;
            _selectedItem = view;
            // A FAKE_FOUL pick shows the party saver icon at the chosen gift and tweens it to the
            // results position over 1.5 s, scaling it up from the 0.2 that Reset gives it to 1. A
            // FOUL pick shows the payout on the chosen gift instead. Other types show nothing here
            // but still finish the selection.
            if (_giftBox.type == GiftGameType.FAKE_FOUL)
            {
                dialogSwitcher.StopAudio();
                instructionsView.SetActive(false);
                partySaverIcon.gameObject.transform.position = view.displayTxt.gameObject.transform.position;
                partySaverIcon.SetActive(true);
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(partySaverSound);
                iTween.MoveTo(partySaverIcon, iTween.Hash("position", resultsTransform.localPosition, "time", 1.5f, "islocal", true));
                iTween.ScaleTo(partySaverIcon, new Vector3(1, 1, 1), 1.5f);
            }
            else if (_giftBox.type == GiftGameType.FOUL)
            {
                // Invoke finds the method by name, so renaming RemoveInstructions breaks this
                // two-second delayed hide.
                Invoke("RemoveInstructions", 2);
                dialogSwitcher.AdvanceDialog();
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(numberStingerSound);
                view.displayTxt.Text = StringUtils.FormatNumberString(_giftBox.payout, true, 3);
            }
            
            _selectionComplete = true;
            EnableGiftViews(false);
            // Unsubscribing lets only the first pick through until the next PlayPartyFoulGame
            // subscribes again.
            EventManagerTyped.Unsubscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.FoulItemSelected, Event_ItemClicked);
        }
        
        private void RemoveInstructions()
        {
            instructionsView.SetActive(false);
        }

        /// <summary>
        /// Each unpicked view takes the next missedValues entry in order: 0 places the party saver
        /// icon there, and any other value is greyed and shown. More unpicked views than entries
        /// would index past the list, so with the four entries from PartyFoulBonusGame there can be
        /// at most four unpicked views.
        /// </summary>
        private IEnumerator DisplayMissedResults()
        {
            for (int i = 0; i < giftViews.Length; i++)
            {
                if (giftViews[i] != _selectedItem)
                {
                    if (_giftBox.missedValues[_missedCounter] == 0)
                    {
                        partySaverIcon.gameObject.transform.position = giftViews[i].displayTxt.gameObject.transform.position;
                        partySaverIcon.SetActive(true);
                    }
                    else
                    {
                        giftViews[i].displayTxt.FontColorTop = new Color(0.62f, 0.62f, 0.62f);
                        giftViews[i].displayTxt.FontColorBottom = new Color(0.62f, 0.62f, 0.62f);
                        giftViews[i].displayTxt.OutlineColor = Color.black;
                        giftViews[i].displayTxt.Text = StringUtils.FormatNumberString(_giftBox.missedValues[_missedCounter], true, 3);
                    }
                    _missedCounter++;
                }
            }

            if (_giftBox.isSpeedRun)
            {
                yield return new WaitForSeconds(WAIT_DISPLAY_FAST);
            }
            else
            {
                yield return new WaitForSeconds(WAIT_DISPLAY_NORMAL);
            }
        }

        private IEnumerator DisplayResults()
        {
            if (_giftBox.type == GiftGameType.FOUL)
            {
                // Only a FOUL adds its payout to the winnings counter; other types leave it
                // untouched.
                _winningsCounter.UpdateField(_giftBox.payout, true);
            }

            yield return null;
        }

        private IEnumerator CompleteGame()
        {
            // A FOUL waits longer before finishing, 3.5 s normally or 0.5 s in a speed run,
            // against 2 s or 0.2 s for other types.
            if (_giftBox.type == GiftGameType.FOUL)
            {
                if (_giftBox.isSpeedRun)
                {
                    yield return new WaitForSeconds(WAIT_COMPLETED_FAST_FOUL);
                }
                else
                {
                    yield return new WaitForSeconds(WAIT_COMPLETED_NORMAL_FOUL);
                }
            }
            else
            {
                if (_giftBox.isSpeedRun)
                {
                    yield return new WaitForSeconds(WAIT_COMPLETED_FAST);
                }
                else
                {
                    yield return new WaitForSeconds(WAIT_COMPLETED_NORMAL);
                }
            }
            
            // Reset nulls _giftBox, so nothing after this point may read the box.
            _minigameComplete = true;
            Reset();
        }
        
        private void EnableGiftViews(bool value)
        {
            for (int i = 0; i < giftViews.Length; i++)
            {
                giftViews[i].isReady = value;
            }
        }
        
        /// <summary>
        /// Restores the views and re-subscribes to item selection, which Event_ItemClicked removes
        /// after one pick.
        /// </summary>
        private void ResetStage()
        {
            for (int i = 0; i < giftViews.Length; i++)
            {
                giftViews[i].Reset();
            }

            EnableGiftViews(true);
            EventManagerTyped.Subscribe<BonusGameItemView.SelectedEvents, BonusGameItemView>(BonusGameItemView.SelectedEvents.FoulItemSelected, Event_ItemClicked);
        }

        /// <summary>
        /// Returns the stage to its idle state: dialog and instructions back, icon hidden at scale
        /// 0.2, counters cleared, views reset, star panel unsubscribed and the BonusGameView no
        /// longer busy. The item-selected subscription is not touched here.
        /// </summary>
        private void Reset()
        {
            dialogSwitcher.Reset();
            instructionsView.SetActive(true);
            partySaverIcon.SetActive(false);
            partySaverIcon.gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
            _missedCounter = 0;
            _starPanelOpen = false;
            _winningsCounter.Reset();
            
            for (int i = 0; i < giftViews.Length; i++)
            {
                giftViews[i].Reset();
            }
            
            winningsTxt.Text = "";
            _giftBox = null;
            EventManagerTyped.Unsubscribe<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel, Event_ShowStarPanel);
            _bonusGameView.busy = false;
        }
    }
}
