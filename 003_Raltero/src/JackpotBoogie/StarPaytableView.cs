/*
 * Animates the star paytable. After Init(long) labels the four tier prizes, DisplayResults lights
 * stars one at a time; at every third star it pulses that tier's row, adds the tier prize to a
 * running balance, and queues star-count and winnings events. Callers poll displayFinished to
 * learn the animation is over, and Reset restores the back button, dims the stars and clears the
 * flag. The Zenject-injected Init supplies audio; the other Init overload takes the bet.
 */
using System.Collections;
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    public class StarPaytableView : MonoBehaviour
    {
        public GameObject[] starLevelViews;
        public GameObject[] starsViews;
        public GameObject arrowView;
        public DynamicSizedText[] prizeDisplayTxts;
        public bool displayFinished;
        public GameObject backButton;
        public AudioClip startAnimationSound;
        public AudioClip lowJackpotSound;
        public AudioClip mediumJackpotSound;
        public AudioClip largeJackpotSound;
        public AudioClip hugeJackpotSound;
        private const int MAX_STARS = 12;
        private const int STAR_INCREMENT = 3;
        private const float START_DELAY = 0.8f;
        private const float WAIT_BETWEEN_STAR2 = 0.6f;
        private const float WAIT_AFTER_TIER = 1.5f;
        private const float WAIT_AFTER_RESET = 0.5f;
        private const float WAIT_BEFORE_DISPLAY = 1.5f;
        private const float SCALE_TIME = 0.8f;
        private long _betAmount;
        private CountUpNumbers _winningsCounter;
        private IAudioSources _audioSources;
        
        [Inject]
        public void Init(IAudioSources audioSources)
        {
            _audioSources = audioSources;
        }

        public void Start()
        {
            _winningsCounter = gameObject.GetComponent<CountUpNumbers>();
        }
        
        public void OnBackButton()
        {
            EventManagerTyped.Queue<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel);
        }

        public void Init(long betAmount)
        {
            _betAmount = betAmount;
            // Labels show the bet times 5, 50, 100 and 500 with group separators, e.g. a bet of
            // 200 gives 1,000, 10,000, 20,000 and 100,000. A slot that tests false is skipped, but
            // the array still needs four elements.
            if (prizeDisplayTxts[0])
            {
                prizeDisplayTxts[0].Text = $"{5L * _betAmount:n0}";
            }

            if (prizeDisplayTxts[1])
            {
                prizeDisplayTxts[1].Text = $"{50L * _betAmount:n0}";
            }

            if (prizeDisplayTxts[2])
            {
                prizeDisplayTxts[2].Text = $"{100L * _betAmount:n0}";    
            }

            if (prizeDisplayTxts[3])
            {
                prizeDisplayTxts[3].Text = $"{500L * _betAmount:n0}";    
            }
        }

        public IEnumerator DisplayResults(int starCount, long balance)
        {
            // The back button stays hidden until Reset shows it again.
            backButton.SetActive(false);
            int currPos = 0;
            int currStarIndex = 0;
            yield return new WaitForSeconds(START_DELAY);
            long currBalance = balance;
            long winAmount = 0;

            for (int i = 1; i <= starCount; i++)
            {
                // Reports the stars still to be counted, e.g. 6 stars queue 5, 4 and so on down to
                // 0.
                EventManagerTyped.Queue<GiftBonusGameView.Events>(GiftBonusGameView.Events.SyncStarCount,
                    starCount - i);
                starsViews[currStarIndex].GetComponent<SpriteRenderer>().color = Color.white;
                // The index goes back to 0 after each tier, so starsViews reuses its first three
                // entries per tier.
                currStarIndex = currStarIndex + 1;
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(startAnimationSound);
                
                yield return new WaitForSeconds(WAIT_BETWEEN_STAR2);
                
                if (i % STAR_INCREMENT == 0)
                {
                    arrowView.SetActive(true);
                    // currPos moves down one tier row per completed tier, so starLevelViews needs
                    // an entry for each tier reached.
                    arrowView.gameObject.transform.SetLocalPositionY(starLevelViews[currPos].gameObject.transform.localPosition.y);
                    iTween.ScaleTo(starLevelViews[currPos],
                        iTween.Hash("time", SCALE_TIME, "easeType", iTween.EaseType.easeOutSine,
                            "scale", new Vector3(1.3f, 1.3f, 1)));
                    // The shrink tween is delayed by SCALE_TIME, so it starts as the scale-up to
                    // 1.3 ends, giving a 1.6 s pulse.
                    iTween.ScaleTo(starLevelViews[currPos],
                        iTween.Hash("time", SCALE_TIME, "delay", SCALE_TIME, "easeType", iTween.EaseType.easeInSine,
                            "scale", new Vector3(1, 1, 1)));

                // Only stars 3, 6, 9 and 12 set a new amount; the switch has no default.
                switch (i)
                    {
                        case 3:
                            winAmount = 5L * _betAmount;
                            _audioSources.AnimationDrivenSoundEffects.PlayOneShot(lowJackpotSound);
                            break;
                        case 6:
                            winAmount = 50L * _betAmount;
                            _audioSources.AnimationDrivenSoundEffects.PlayOneShot(mediumJackpotSound);
                            break;
                        case 9:
                            winAmount = 100L * _betAmount;
                            _audioSources.AnimationDrivenSoundEffects.PlayOneShot(largeJackpotSound);
                            break;
                        case 12:
                            winAmount = 500L * _betAmount;
                            _audioSources.AnimationDrivenSoundEffects.PlayOneShot(hugeJackpotSound);
                            break;
                    }
                    
                    // Tier amounts add up rather than replace. For example, 12 stars at a bet of
                    // 100 from balance 0 show 500, 5,500, 15,500 and 65,500, which is 655 times
                    // the bet.
                    currBalance += winAmount;
                    _winningsCounter.UpdateField(currBalance, true);
                    EventManagerTyped.Queue<GiftBonusGameView.Events>(GiftBonusGameView.Events.UpdateWinnings, winAmount);
                    
                    yield return new WaitForSeconds(WAIT_AFTER_TIER);
                    
                    currStarIndex = 0;
                    // Stars are dimmed between tiers but left lit after the twelfth.
                    if (i != MAX_STARS)
                        ResetStarColor();
                    yield return new WaitForSeconds(WAIT_AFTER_RESET);
                    
                    currPos = currPos + 1;
                }
            }
            
            yield return new WaitForSeconds(WAIT_BEFORE_DISPLAY);
            // Set after a final 1.5 s wait; only Reset clears it.
            displayFinished = true;
        }

        private void ResetStarColor()
        {
            for (int i = 0; i < starsViews.Length; i++)
            {
                starsViews[i].GetComponent<SpriteRenderer>().color = new Color(0.16f, 0.16f, 0.16f, 1);
            }
        }

        public void Reset()
        {
            // Needs Start to have run, since _winningsCounter is fetched there.
            _winningsCounter.Reset();
            arrowView.SetActive(false);
            backButton.SetActive(true);
            displayFinished = false;
            ResetStarColor();
        }
    }
}
