/*
 * A Unity asset that holds the audio entries AnimationDrivenAudioPlayerController loads by Id when
 * it is constructed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Raltero.Slots.Audio
{
    [CreateAssetMenu(fileName = "AnimationDrivenAudioConfiguration", menuName = "Slot Production Kit/Animation Driven Audio Configuration",
        order = 3)]
    public class AnimationDrivenAudioConfiguration : ScriptableObject
    {
        #region Public Fields
        
        /// <summary>
        /// If several entries share an Id, the controller keeps the first and skips the rest.
        /// </summary>
        public List<AnimationDrivenAudioVO> audios = new List<AnimationDrivenAudioVO>();

        #endregion Public Fields
    }
}
