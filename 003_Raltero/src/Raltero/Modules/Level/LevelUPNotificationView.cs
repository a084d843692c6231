/*
 * Displays the level-up notification: the old and new level, at most one reward line, and its
 * sounds, with show and hide driven by animator triggers. A presenter receives the view on
 * injection and is disposed when the view is destroyed. The presenter reads the popup name, spawn
 * transforms and medallion prefab through the exposed properties. Subscribers to
 * OnIdleStateReached are told whenever NotifyIdleState is called.
 */
using System;
using Raltero.Modules.FX;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Level
{
    public class LevelUPNotificationView : MonoBehaviour
    {
        [Header("Sounds")]
        [SerializeField] private AudioSource showSound;
        [SerializeField] private AudioSource leverSound;
        [SerializeField] private AudioSource fanfareSound;
        [Header("Texts")]
        [SerializeField] private TMP_Text oldLevelText;
        [SerializeField] private TMP_Text newLevelText;
        [SerializeField] private GameObject tokenRewardContainer;
        [SerializeField] private TMP_Text tokenRewardText;
        [SerializeField] private GameObject medallionRewardContainer;
        [Header("Animation")]
        [SerializeField] private Animator animator;
        [SerializeField] private string showNotificationTriggerName = "Show";
        [SerializeField] private string hideNotificationTriggerName = "Hide";
        [Header("Popups")]
        [SerializeField] private string gameUnlockedPopup;
        [Header("VFX")]
        [SerializeField] private Transform tokensSpawnPosition = null;
        [SerializeField] private string automaticMedallionPrefab;
        [SerializeField] private Transform medallionSpawnPosition = null;
        

        /// <summary>
        /// Raised by NotifyIdleState.
        /// </summary>
        public event Action OnIdleStateReached;

        private Presenter<LevelUPNotificationView> _presenter;
        
        [Inject]
        private void Init(Presenter<LevelUPNotificationView> presenter)
        {
            // Registers with the presenter before storing it; OnDestroy disposes the same
            // presenter.
            presenter.RegisterView(this);
            _presenter = presenter;
        }
        
        public void UpdateLevel(int newLevel)
        {
            // The old level is always shown as newLevel minus one, so UpdateLevel(12) shows 11 and
            // 12.
            oldLevelText.text = (newLevel - 1).ToString();
            newLevelText.text = newLevel.ToString();

            // The show animation starts only after both texts are set.
            animator.SetTrigger(showNotificationTriggerName);
        }

        public void SetRewardNotification(long tokensReward, long medallionsReward)
        {
            // Only one reward container is visible at a time, and tokens take precedence. 500
            // tokens with 3 medallions shows only the token line, 0 tokens with 3 medallions shows
            // the medallion line, and zero for both hides both. The medallion count itself is
            // never written to a text.
            if (tokensReward != 0)
            {
                tokenRewardText.text = tokensReward.ToString();
                tokenRewardContainer.SetActive(true);
                medallionRewardContainer.SetActive(false);
            }
            else if (medallionsReward != 0)
            {
                medallionRewardContainer.SetActive(true);
                tokenRewardContainer.SetActive(false);
            }
            else
            {
                tokenRewardContainer.SetActive(false);
                medallionRewardContainer.SetActive(false);
            }
        }

        public void PlayShowSound()
        {
            showSound.Play();
        }

        public void PlayLeverSound()
        {
            leverSound.Play();
        }

        public void PlayFanfare()
        {
            fanfareSound.Play();
        }

        public void NotifyIdleState()
        {
            OnIdleStateReached?.Invoke();
        }

        private void OnDestroy()
        {
            _presenter.Dispose();
        }
        
        public string GameUnlockedPopup => gameUnlockedPopup;
        public Transform TokensSpawnPosition => tokensSpawnPosition;
        public string AutomaticMedallionPrefab => automaticMedallionPrefab;
        public Transform MedallionSpawnPosition => medallionSpawnPosition;

        /// <summary>
        /// Hides by setting the animator trigger; the object is not deactivated here.
        /// </summary>
        public void Hide()
        {
            animator.SetTrigger(hideNotificationTriggerName);
        }
    }
}
