/*
 * Zenject installer that turns inspector-set reel sound maps and four lists of spin animation
 * configs into container bindings. Sounds are installed first through AudioMapUtils, one call per
 * sound enum. The four config lists are then gathered into a map keyed by ReelAnimationConfig
 * names and handed to a single ReelsAnimationConfigModel.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Cameras;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Installers
{
    /// <summary>
    /// Contains the Reel Configuration and animation used. To change the reel configuration, replace this monbehaviour with the correspondent mono for your setup.
    /// </summary>
    public class ReelsConfigMonoInstaller : MonoInstaller
    {
        #region SFX
        [SerializeField, EnumSFX(typeof(ReelSFXSpin))]
        private AudioClipMap spinSound;
        [SerializeField, EnumSFX(typeof(ReelSFXStop))]
        private AudioClipMap stopSound;
        [SerializeField, EnumSFX(typeof(FSReelSFXSpin))]
        private AudioClipMap freeSpinsSpinSound;
        /// <summary>
        /// Bound as a plain bool only for injection into IReelsContainerPM, so other types asking
        /// for a bool are not given this value.
        /// </summary>
        [SerializeField]
        private bool useFreeSpinsSounds;
        #endregion
        #region Animation configurations
        [SerializeField]
        private List<ReelSpinAnimationConfigVO> regularConfig;

        [SerializeField]
        private List<ReelSpinAnimationConfigVO> fastPlay;

        [SerializeField]
        private List<ReelSpinAnimationConfigVO> anticipation;

        [SerializeField]
        private List<ReelSpinAnimationConfigVO> quickstop;
        #endregion


        public override void InstallBindings() {
            RegisterSounds();
            InstallAnimationConfigs();
        }

        private void InstallAnimationConfigs()
        {
            // The model is created once and bound to its interfaces and its own type. The map is
            // built here, at install time, and passed in as an extra injection argument.
            Container.BindInterfacesAndSelfTo<ReelsAnimationConfigModel>().AsSingle().WithArguments(CreateConfigMap());
        }

        private void RegisterSounds()
        {
            Container.BindInstance(useFreeSpinsSounds).WhenInjectedInto<IReelsContainerPM>();
            Raltero.Slots.Audio.AudioMapUtils.InstallAudio(Container, spinSound.GetValues<ReelSFXSpin>());
            Raltero.Slots.Audio.AudioMapUtils.InstallAudio(Container, stopSound.GetValues<ReelSFXStop>());
            Raltero.Slots.Audio.AudioMapUtils.InstallAudio(Container, freeSpinsSpinSound.GetValues<FSReelSFXSpin>());
        }

        private Dictionary<string, List<ReelSpinAnimationConfigVO>> CreateConfigMap()
        {
            Dictionary<string, List<ReelSpinAnimationConfigVO>> map = new Dictionary<string, List<ReelSpinAnimationConfigVO>>();
            // Keys are enum names such as "REGULAR", so a lookup must use
            // ReelAnimationConfig.ToString(). The inspector lists go in by reference. Add would
            // throw on a repeated key, and each of these four names is different.
            map.Add(ReelAnimationConfig.REGULAR.ToString(), regularConfig);
            map.Add(ReelAnimationConfig.FAST_PLAY.ToString(), fastPlay);
            map.Add(ReelAnimationConfig.ANTICIPATION.ToString(), anticipation);
            map.Add(ReelAnimationConfig.QUICKSTOP.ToString(), quickstop);
            return map;
        }
    }
}
