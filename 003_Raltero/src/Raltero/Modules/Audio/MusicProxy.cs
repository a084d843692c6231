/*
 * Scene component that forwards play and stop requests for its Inspector-set theme to the injected
 * music controller, and can play on Awake. PlayMusicDelayed drives a TimerTween from the ticker's
 * SecondsTicked event. When the timer completes, it removes both its subscriptions and plays the
 * theme.
 */
using Between.Unity;
using Frame.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Audio
{
    public class MusicProxy : MonoBehaviour
    {
        [SerializeField] private MusicTheme _theme;
        [SerializeField] private bool _playOnAwake = false;
        
        private IMusicController _musicController;
        private ITicker _ticker;
        
        [Inject]
        private void Init(IMusicController musicController, ITicker ticker)
        {
            _musicController = musicController;
            _ticker = ticker;
        }

        private void Awake()
        {
            // Awake calls the controller, so Init must already have run on this component.
            if (_playOnAwake)
            {
                PlayMusic();
            }
        }

        public void PlayMusic()
        {
            _musicController.PlayMusic(_theme);
        }

        public void PlayMusicDelayed(float delay)
        {
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            System.Action<float> autoUnsubscribe = null;
            var timer = new TimerTween(delay);
            autoUnsubscribe = f =>
            {
                _ticker.SecondsTicked -= timer.Update; ;
                timer.Completed -= autoUnsubscribe;
                _musicController.PlayMusic(_theme);
            };
            timer.Completed += autoUnsubscribe;
            _ticker.SecondsTicked += timer.Update;
        }
        
        public void StopMusic()
        {
            _musicController.StopMusic();
        }
    }
}
