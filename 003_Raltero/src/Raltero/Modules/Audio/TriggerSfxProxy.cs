/*
 * Play loads each sound named in the Inspector list through the asset loading service and plays it
 * once on the shared SoundEffects source when the clip arrives. Null or empty names are skipped.
 * Nothing is loaded if the service was not injected.
 */
using Frame.AssetLoading;
using Frame.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Audio
{
    public class TriggerSfxProxy : MonoBehaviour
    {
        [SerializeField] private string[] _soundNames = new[] {"UI_Button_20.3"};
        
        private GrandAudioSources _audioSources;
        private IAssetLoadingService _assetLoadingService;
        
        [Inject]
        private void Init(GrandAudioSources audioSources, IAssetLoadingService assetLoadingService)
        {
            _audioSources = audioSources;
            _assetLoadingService = assetLoadingService;
        }

        public void Play()
        {
            // An empty array plays nothing. A null array would throw here on Length.
            if (_soundNames.Length > 0)
            {
                foreach (var soundName in _soundNames)
                {
                    LoadAndTriggerSound(soundName);
                }
            }
        }

        private void LoadAndTriggerSound(string soundName)
        {
            if (!string.IsNullOrEmpty(soundName))
            {
                _assetLoadingService?.Instantiate<AudioClip>(soundName, (clip) =>
                {
                    // PlayOneShot lets several clips overlap on the one source instead of
                    // replacing its clip.
                    _audioSources.SoundEffects.PlayOneShot(clip);
                });
            }
        }
    }
}
