/*
 * Plays a win fanfare: Display fires an Animator trigger for the win level, works out from
 * per-level display times how long the count-up lasts, and starts a coroutine that ticks a token
 * counter from the start amount to the final amount while a looping count-up sound plays. isActive
 * stays true until the count-up plus an extra wait finishes, or until a mouse press stops it early
 * through OnPress. Audio comes from an IAudioSources injected by Zenject through Init, which must
 * run before Display or a press.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using Raltero.Slots.Audio;
using Zenject;

namespace JackpotBoogie
{
    public class FanfareItem : MonoBehaviour
    {
        /// <summary>
        /// Optional; when null the counter still runs but nothing is shown.
        /// </summary>
        public EasyFontTextMesh countUpText;
        [SerializeField]
        private List<float> fanfareDisplayTimes;
        [SerializeField]
        private float fanfareDisplayExtraTime = 3f;
        [SerializeField]
        private AudioClip bigWinSound;
        [SerializeField]
        private AudioClip superWinSound;
        [SerializeField]
        private AudioClip megaWinSound;
        [SerializeField]
        private AudioClip ultimateWinSound;
        [SerializeField]
        private AudioClip tokenCountUpSound;
        /// <summary>
        /// Counter updates per second of display time; display seconds times this value gives the
        /// tick count.
        /// </summary>
        [SerializeField]
        private float displayTickMultiplier = 20f;

        public bool isActive = false;
        /// <summary>
        /// When true, the summed display times also include the entry at index winLevel; when false
        /// they stop one entry short.
        /// </summary>
        public bool countFromZero = false;

        private long counterValue;
        private long counterIncrement;

        private float displayTime = 0f;
        private float displayTickTime = 0f;
        private int displayTicks = 60;
        private int animHash;
        private Coroutine countUpRoutine;

        private IAudioSources _audioSources;

        [Inject]
        public void Init(IAudioSources audioSources)
        {
            _audioSources = audioSources;
        }

        /// <summary>
        /// Display the animation when a user wins enough to get into the fanfare.
        /// </summary>
        /// <param name="tokenStart"></param>
        /// <param name="tokenFinal"></param>
        /// <param name="totalBet"></param>
        /// <param name="betIncrements"></param>
        /// <param name="winLevel"></param>
        public float Display(long tokenStart, long tokenFinal, long totalBet, long[] betIncrements, int winLevel)
        {
            isActive = true;
            ShowFanfare(winLevel);

            // fanfareDisplayTimes needs at least four entries; otherwise nothing counts and 0 is
            // returned, though the animation trigger above has already fired.
            if (fanfareDisplayTimes.Count < 4)
            {
                Debug.LogError("Error: displayTimeFanfare MUST have at least 4 entries!");
                return 0;
            }
            displayTime = 0f;
            // Example: times 2, 3, 4, 5 with winLevel 2 and countFromZero false sum indexes 0 and
            // 1 to 5 seconds; with countFromZero true, index 2 is added for 9.
            for (int i = 0; i <= (countFromZero ? winLevel : winLevel - 1); i++)
            {
                displayTime += fanfareDisplayTimes[i];
            }
            // Continuing the example, 5 seconds times 20 gives 100 ticks; the clamp to 1 keeps the
            // divisions below valid when the summed time is 0.
            displayTicks = Convert.ToInt32(displayTime * displayTickMultiplier);
            if (displayTicks < 1)
            {
                displayTicks = 1;
            }

            counterValue = tokenStart;
            // Counting 0 to 1000 over 100 ticks adds 10 every 0.05 seconds; an increment rounded
            // below 1 becomes 1, so 50 tokens over 100 ticks finish in 50 ticks.
            counterIncrement = (long)Math.Round((double)(tokenFinal - tokenStart) / (double)displayTicks);
            displayTickTime = (float)(displayTime / displayTicks);

            if (counterIncrement < 1)
            {
                counterIncrement = 1;
            }

            countUpRoutine = StartCoroutine(CountUpTokens(tokenStart, tokenFinal, totalBet, betIncrements));

            // The caller gets the count-up time plus the extra hold, 8 seconds in the example with
            // the default extra time of 3.
            return displayTime + fanfareDisplayExtraTime;
        }

        /// <summary>
        /// Maps a level name to its clip; any other name plays nothing.
        /// </summary>
        private void PlayFanfareSound(string name)
        {
            switch (name)
            {
                case "BigWin":
                    _audioSources.SoundEffects.PlayOneShot(bigWinSound);
                    break;
                case "SuperWin":
                    _audioSources.SoundEffects.PlayOneShot(superWinSound);
                    break;
                case "MegaWin":
                    _audioSources.SoundEffects.PlayOneShot(megaWinSound);
                    break;
                case "UltimateWin":
                    _audioSources.SoundEffects.PlayOneShot(ultimateWinSound);
                    break;
            }
        }

        /// <summary>
        /// Levels 0 to 4 pick PARTYWIN through ULTIMATEWIN on the Animator on this object; any
        /// other index fires no trigger and leaves animHash unchanged.
        /// </summary>
        private void ShowFanfare(int index)
        {
            var animationObject = GetComponent<Animator>();
            if (index == 0)
            {
                animHash = Animator.StringToHash("PARTYWIN");
                animationObject.SetTrigger(animHash);
            }
            else if (index == 1)
            {
                animHash = Animator.StringToHash("BIGWIN");
                animationObject.SetTrigger(animHash);
            }
            else if (index == 2)
            {
                animHash = Animator.StringToHash("SUPERWIN");
                animationObject.SetTrigger(animHash);
            }
            else if (index == 3)
            {
                animHash = Animator.StringToHash("MEGAWIN");
                animationObject.SetTrigger(animHash);
            }
            else if (index == 4)
            {
                animHash = Animator.StringToHash("ULTIMATEWIN");
                animationObject.SetTrigger(animHash);
            }
        }

        /// <summary>
        /// Utility functions to show/hide objects
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="showObject"></param>
        private void ShowObjects(List<GameObject> objs, bool showObject)
        {
            foreach (var item in objs)
            {
                item.SetActive(showObject);
            }
        }

        /// <summary>
        /// Runs a counter to incrementally count up values
        /// </summary>
        /// <param name="tokenStart">The starting value to count up from</param>
        /// <param name="tokenFinal">The value to end the count on</param>
        /// <returns></returns>
        public IEnumerator CountUpTokens(long tokenStart, long tokenFinal, long totalBet, long[] betIncrements)
        {
            // The loop sound runs for the whole count-up and is stopped either below or in
            // RemoveFanfare.
            _audioSources.AnimationDrivenSoundEffects.PlayLoop(tokenCountUpSound, 0f);
            // The loop does not run when tokenFinal is not above the starting counter, so the text
            // keeps its previous value.
            while (counterValue < tokenFinal)
            {
                counterValue += counterIncrement;
                // Clamping makes the last tick land exactly on tokenFinal even when the increment
                // does not divide the win evenly.
                if (counterValue > tokenFinal)
                {
                    counterValue = tokenFinal;
                }

                if (countUpText != null)
                {
                    // n0 adds group separators and no decimals, so 12345 shows as 12,345 in an
                    // English culture.
                    countUpText.Text = string.Format("{0:n0}", counterValue);
                }

                yield return new WaitForSeconds(displayTickTime);
            }
            _audioSources.AnimationDrivenSoundEffects.Stop();
            // Holds the final amount on screen for the extra time before isActive clears.
            yield return new WaitForSeconds(fanfareDisplayExtraTime);
            
            isActive = false;
        }

        public void OnPress()
        {
            // Ending early leaves the counter text at the last value it reached.
            StartCoroutine("RemoveFanfare");
        }

        /// <summary>
        /// Stops the count-up so neither its remaining ticks nor its trailing isActive reset run,
        /// then stops the loop sound and clears isActive itself.
        /// </summary>
        private IEnumerator RemoveFanfare()
        {
            if (countUpRoutine != null)
            {
                StopCoroutine(countUpRoutine);
                countUpRoutine = null;
            }
            _audioSources.AnimationDrivenSoundEffects.Stop();
            isActive = false;

            yield return null;
        }

        /// <summary>
        /// Removes the fanfare as soon as the user presses the mouse button
        /// </summary>
        void Update()
        {
            // GetMouseButton is true on every frame the left button is held, so holding it calls
            // OnPress on each of those frames.
            if (Input.GetMouseButton(0))
            {
                OnPress();
            }
        }
    }
}
