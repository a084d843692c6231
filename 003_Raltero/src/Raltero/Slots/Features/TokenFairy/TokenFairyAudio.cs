/*
 * Scene component that, when injected, registers every entry of its assigned audio configuration
 * with the feature audio service.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Features.TokenFairy{
    public class TokenFairyAudio : MonoBehaviour {
        [SerializeField] TokenFairyAnimationDrivenAudioConfiguration _audioConfig;
        IAddFeatureAudio _featureAudio;
    
        /// <summary>
        /// Throws at injection time if no configuration was assigned in the inspector, before any
        /// entry is registered.
        /// </summary>
        [Inject]
        void Init(IAddFeatureAudio featureAudio) {
            _featureAudio = featureAudio;
            
            if (null == _audioConfig) {
                throw new System.NullReferenceException();
            }
            
            foreach(var audio in _audioConfig.audios){
                _featureAudio.AddAnimationDrivenFeatureAudio(audio);
            }
        }
    }
}
