/*
 * Inspector-configured installer that bundles the sound map, autoplay lock flag, free-spins
 * total-win mode and modes asset into one KeypadConfigurationVO. It then installs KeypadInstaller
 * with that object as an extra argument.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad
{
    public class KeyPadMonoInstaller : MonoInstaller
    {
        [SerializeField]
        [EnumSFX(typeof(UserInteractionSFX))]
        AudioClipMap sfx;
        [SerializeField]
        [Tooltip("Defines whether the Spin, Skip and Stop buttons are locked during autoplay")]
        private bool autoplayLocksSpinButtons = false;
        public FreespinsTotalWinMode freespinsTotalWinMode;
        [SerializeField]
        private KeypadModesScriptableObject keypadModesScriptableObject;

        public override void InstallBindings()
        {
            // Zenject matches extra arguments to the installer's parameters by type, so
            // KeypadInstaller must take a KeypadConfigurationVO.
            Container.Install<KeypadInstaller>(
                new object[]
                {
                    new KeypadConfigurationVO(
                        sfx,
                        autoplayLocksSpinButtons,
                        freespinsTotalWinMode,
                        keypadModesScriptableObject
                    )
                });
        }
    }
}
