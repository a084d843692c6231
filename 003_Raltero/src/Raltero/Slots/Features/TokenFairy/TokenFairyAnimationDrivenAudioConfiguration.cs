/*
 * Asset created from the inspector menu that holds the token fairy's animation-driven audio
 * entries; TokenFairyAudio registers every entry when it is injected.
 */
using UnityEngine;
using System.Collections.Generic;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Features.TokenFairy{
    [CreateAssetMenu(menuName = "Slot Production Kit/TokenFairy Animation Driven Audio Configuration",
        fileName = "TokenFairyAnimationDrivenAudioConfiguration", order = 4)]
    public class TokenFairyAnimationDrivenAudioConfiguration : ScriptableObject{
        public List<AnimationDrivenAudioVO> audios = new List<AnimationDrivenAudioVO>();
    }
}
