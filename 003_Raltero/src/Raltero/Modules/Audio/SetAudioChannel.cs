/*
 * At Start, sets the Inspector-assigned AudioSource's output to the mixer group the audio manager
 * service returns for the channel name in _targetAudioChannel. Init must have run first, because
 * Start uses the service.
 */
using Frame.AudioManager;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Audio
{
    public class SetAudioChannel : MonoBehaviour
    {
        [SerializeField] private AudioSource _audioSource;
        [SerializeField] private string _targetAudioChannel; 
        
        private IAudioManagerService _audioManagerService;
        
        [Inject]
        private void Init(IAudioManagerService audioManagerService)
        {
            _audioManagerService = audioManagerService;
        }

        void Start()
        {
            _audioSource.outputAudioMixerGroup = _audioManagerService.GetAudioMixerGroup(_targetAudioChannel);
        }
    }
}
