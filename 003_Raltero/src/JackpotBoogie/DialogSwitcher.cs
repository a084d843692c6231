/*
 * Steps through a list of dialog objects, showing one at a time and playing its clip through the
 * shared animation-driven sound source. AdvanceDialog hides the current entry, silences audio and
 * moves to the next one. SetDialogToIndex jumps without playing audio. StopAudio silences the clip
 * and marks the current index, so a later advance onto that same index stays silent.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.Audio;

namespace JackpotBoogie {
    [System.Serializable]
    public class DialogEntry {
        public GameObject dialogObject;
        public AudioClip audioClip;
    }

    public class DialogSwitcher : MonoBehaviour {
        public DialogEntry[] dialogs;
        [Inject] private IAudioSources audioSources;

        /// <summary>
        /// -1 means no entry is shown; after the last entry, advancing keeps counting past the
        /// array end without showing anything.
        /// </summary>
        private int currPosition = -1;
        private int stoppedClipIndex = -1;

        public void Start() {
            for (int i = 0; i < dialogs.Length; i++) {
                dialogs[i].dialogObject.SetActive (false);
            }
        }

        public void AdvanceDialog() {
            // Turn off the previous typecaster
            if (currPosition >= 0 && currPosition < dialogs.Length) {
                dialogs [currPosition].dialogObject.SetActive (false);
                audioSources.AnimationDrivenSoundEffects.Stop();
            }

            // Increment the dialog counter
            currPosition++;

            // If there's another typecaster after that, turn it on
            if (currPosition < dialogs.Length) {
                dialogs [currPosition].dialogObject.SetActive (true);
                // The clip is skipped only when StopAudio recorded this same index; the mark is
                // cleared after every advance either way.
                if (stoppedClipIndex != currPosition)
                {
                    audioSources.AnimationDrivenSoundEffects.PlayOneShot(dialogs[currPosition].audioClip);
                }
            }
            stoppedClipIndex = -1;
        }

        public void SetDialogToIndex(int pos) {
            if (pos < dialogs.Length) {
                if (currPosition >= 0 && currPosition < dialogs.Length)
                    dialogs [currPosition].dialogObject.SetActive (false);

                currPosition = pos;

                dialogs [currPosition].dialogObject.SetActive (true);
            }
        }

        public void Reset() {
            currPosition = -1;
            for (int i = 0; i < dialogs.Length; i++) {
                dialogs [i].dialogObject.SetActive (false);
            }
        }

        public void StopAudio()
        {
            stoppedClipIndex = currPosition;
            audioSources.AnimationDrivenSoundEffects.Stop();
        }
    }
}
