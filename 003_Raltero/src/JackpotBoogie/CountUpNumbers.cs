/*
 * Animates a text field counting up to an amount in MAX_TICKS steps spaced tickTime apart, with an
 * optional looping sound and start and stop animator triggers.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
	public class CountUpNumbers : MonoBehaviour
	{
		public EasyFontTextMesh textField;

		public int MAX_TICKS = 20;
		public float tickTime = 0.02f;

		public string startTrigger = "START";
		public string stopTrigger = "STOP";

		private long currValue;
		private long tickIncrement;
		private long finalValue;
		private bool _isTicking;
		private GameObject _audioLoop;
		private bool _playAudio;

		public AudioClip audioTokenUp;

		private IAudioSources _audioSources;

		public bool useAttachedAnim;
		public Animator countAnim;

		[Inject]
		public void Init(IAudioSources audioSources)
		{
			_audioSources = audioSources;
		}

		public void UpdateField(long amount, bool playAudio = true)
		{
			StartAnimation();
			_playAudio = playAudio;
			// A new amount cuts a running count short, showing that count's final value before
			// restarting toward the new one.
			if (_isTicking)
			{
				StopCoroutine("CountUp");
				textField.Text = string.Format("{0:n0}", finalValue);
			}

			// Amount 1000 with 20 ticks steps by 50; amount 7 gives 0, raised to 1, so the count
			// climbs by one per tick and reaches 7 after seven ticks.
			tickIncrement = amount/MAX_TICKS;

			if (tickIncrement < 1)
				tickIncrement = 1;

			finalValue = amount;
			// Started by name so StopCoroutine("CountUp") above can halt it.
			StartCoroutine("CountUp", finalValue);
		}

		private System.Collections.IEnumerator CountUp(long finalValue)
		{
			_isTicking = true;
			// The loop sound starts only if the sound effects source is idle.
			if(_playAudio && !_audioSources.SoundEffects.isPlaying)
				_audioSources.SoundEffects.PlayLoop(audioTokenUp, 0f);

			for (int i = 0; i < MAX_TICKS; i++)
			{
				// currValue is not zeroed here, so a count continues from wherever the last one
				// ended until Reset is called.
				currValue += tickIncrement;

				if (currValue >= finalValue)
				{
					currValue = finalValue;
					textField.Text = string.Format("{0:n0}", currValue);
					break;
				}
				textField.Text = string.Format("{0:n0}", currValue);
				yield return new WaitForSeconds(tickTime);
			}

			StopAnimation();
			// When the division leaves a remainder, such as 1005 counted from zero in 20 ticks of
			// 50, the loop ends at 1000 and this line shows 1005.
			textField.Text = string.Format("{0:n0}", finalValue);
			
			if(_audioSources.SoundEffects.isPlaying)
				_audioSources.SoundEffects.Stop();
			
			_isTicking = false;
		}

		private void StartAnimation()
		{
			if(useAttachedAnim && countAnim != null)
				countAnim.SetTrigger(startTrigger);
		}

		private void StopAnimation()
		{
			if(useAttachedAnim && countAnim != null)
				countAnim.SetTrigger(stopTrigger);
		}

		public void Reset()
		{
			currValue = 0;
		}
	}
}
