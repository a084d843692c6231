/*
 * Runs one minigame screen. On Start it fills the multiplier texts, subscribes to every door's
 * click, and after startDelay triggers either the popup or the no-popup animation and starts the
 * music. The first door click unsubscribes every door, opens all of them with their values, swaps
 * the music for the opening sound, shows a toaster message and, after closeDelay, triggers the
 * close animation. OnCloseFinished raises OnMinigameCompleted, which PlayMinigameTask listens to
 * in order to destroy the minigame.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using Zenject;

namespace Diamond.Minigame
{
    public class MinigameControlller : MonoBehaviour
    {
        public event Action OnMinigameCompleted;

        [SerializeField]
        private float closeDelay = 5f;
        [SerializeField]
        private float startDelay = 1f;
        [SerializeField]
        private string toasterId = "Toaster";

        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private string withPopupTrigger = null;
        [SerializeField]
        private string noPopupTrigger = null;
        [SerializeField]
        private string closeTrigger = null;
        [SerializeField]
        private string musicId = null;
        [SerializeField]
        private string doorOpeningSfx = null;
        [SerializeField]
        private TMP_Text scatterSymbolsCountText = null;
        [SerializeField]
        private TMP_Text multiplierText = null;
        [SerializeField]
        private DoorController[] doors = null;

        [Inject]
        private IMinigameDataProvider minigameDataProvider;
        [Inject]
        private Raltero.Slots.Audio.IAnimationDrivenAudioPlayerController audioPlayerController;
        [Inject]
        private Raltero.Slots.MessageDisplay.IMessageDisplayExecutor messageDisplayExecutor;

        private void Start()
        {
            multiplierText.text = " = " + minigameDataProvider.Data.extraMultiplier + "x";
            // The scatter count shown is the extra multiplier plus two, so a multiplier of 3
            // displays 5.
            scatterSymbolsCountText.text = (minigameDataProvider.Data.extraMultiplier + 2).ToString();

            foreach (DoorController door in doors)
            {
                door.OnClicked += OnDoorClicked;
            }

            StartCoroutine(StartAfterDelay());
        }

        public void ShowStars()
        {
            foreach (DoorController door in doors)
            {
                door.ShowStar();
            }
        }

        public void OnCloseFinished()
        {
            OnMinigameCompleted?.Invoke();
        }

        private void OnDoorClicked(DoorController selectedDoor)
        {
            // index advances only for doors that were not picked, so remaining holds one value per
            // other door, in door order.
            int index = 0;

            foreach (DoorController door in doors)
            {
                bool isSelected = door == selectedDoor;
                // Every door is unsubscribed on the first click, so any later click on any door
                // does nothing.
                door.OnClicked -= OnDoorClicked;

                if (isSelected)
                {
                    door.Open(true);

                    if (minigameDataProvider.Data.extraMultiplier > 1)
                    {
                        // The picked door counts up from pick divided by the multiplier to pick
                        // itself. With pick 30 and multiplier 3 it rolls from 10x to 30x, and
                        // integer division drops any remainder.
                        door.Rollup(minigameDataProvider.Data.pick / minigameDataProvider.Data.extraMultiplier, minigameDataProvider.Data.pick);
                    }
                    else
                    {
                        door.SetValue(minigameDataProvider.Data.pick);
                    }
                }
                else
                {
                    door.Open(false);
                    // The other doors show their remaining values divided by the multiplier, so
                    // with a multiplier of 2 a remaining value of 40 shows 20x.
                    door.SetValue(minigameDataProvider.Data.remaining[index++] / minigameDataProvider.Data.extraMultiplier);
                }
            }

            audioPlayerController.StopMusic();
            audioPlayerController.PlayOneShotClip(doorOpeningSfx);

            messageDisplayExecutor.Show(string.Empty, toasterId);

            StartCoroutine(CloseAfterDelay());
        }

        private IEnumerator StartAfterDelay()
        {
            yield return new WaitForSeconds(startDelay);

            // A multiplier above 1 selects the popup animation, matching the case where the picked
            // door rolls up.
            if(minigameDataProvider.Data.extraMultiplier > 1)
            {
                animator.SetTrigger(withPopupTrigger);
            }
            else
            {
                animator.SetTrigger(noPopupTrigger);
            }

            audioPlayerController.PlayMusic(musicId);
        }

        private IEnumerator CloseAfterDelay()
        {
            yield return new WaitForSeconds(closeDelay);
            animator.SetTrigger(closeTrigger);
        }
    }
}
