/*
 * Moves a list of star animators between idle, anticipation and active states through triggers,
 * looping an anticipation sound while in anticipation. Trigger names are hashed in Start, so the
 * Enable methods rely on Start having run. Each switch clears the other two triggers on every
 * animator before setting the new one, so a pending earlier trigger cannot fire after it.
 */
namespace Raltero.Slots.StarsAndSevens
{
    using Audio;
    using System.Collections.Generic;
    using UnityEngine;
    using Zenject;
    public class WinningAnimationsController : MonoBehaviour
    {

        public enum IsResponseReceieved
        {
            No,
            Yes
        };

        public string idleStr;
        public string anticipationStr;
        public string activeStr;
        private int idleId;
        private int anticipationId;
        private int activeId;

        private IAnimationDrivenAudioPlayerController _audioPlayer;

        public List<Animator> starsAnimatorList = new List<Animator>();
        public IsResponseReceieved isResponseReceieved;

        [Inject]
        private void Init(IAnimationDrivenAudioPlayerController audioPlayer)
        {
            _audioPlayer = audioPlayer;
        }
        // Start is called before the first frame update
        void Start()
        {
            // Until Start runs, all three ids are 0, so every switch would take the idle branch.
            idleId = Animator.StringToHash(idleStr);
            anticipationId = Animator.StringToHash(anticipationStr);
            activeId = Animator.StringToHash(activeStr);
        }

        public void EnableReelsWinningAnimation()
        {
            TriggerAnimation(activeId);
        }
        /// <summary>
        /// The same clip name starts the loop in anticipation and stops it in idle.
        /// </summary>
        private string anticipationSound = "SFX_Anticipation";
        public void EnableAnticipationAnimation()
        {
            // A null audio player only skips the sound; the animation still triggers.
            if (_audioPlayer != null)
            {
                _audioPlayer.PlayIndependentAudioClipLoop(anticipationSound);
            }
            TriggerAnimation(anticipationId);
        }

        public void EnableIdleAnimation()
        {
            if (_audioPlayer != null)
            {
                _audioPlayer.StopIndependentAudioClipLoop(anticipationSound);
            }
            TriggerAnimation(idleId);
        }

        /// <summary>
        /// An id matching none of the three is still set on each animator, with no triggers reset.
        /// </summary>
        private void TriggerAnimation(int animId)
        {
            for (int i = 0; i < starsAnimatorList.Count; i++)
            {
                if (animId == idleId)
                {
                    starsAnimatorList[i].ResetTrigger(anticipationId);
                    starsAnimatorList[i].ResetTrigger(activeId);
                }
                else if (animId == anticipationId)
                {
                    starsAnimatorList[i].ResetTrigger(idleId);
                    starsAnimatorList[i].ResetTrigger(activeId);
                }
                else if (animId == activeId)
                {
                    starsAnimatorList[i].ResetTrigger(idleId);
                    starsAnimatorList[i].ResetTrigger(anticipationId);
                }
                starsAnimatorList[i].SetTrigger(animId);
            }
        }
    }
}
