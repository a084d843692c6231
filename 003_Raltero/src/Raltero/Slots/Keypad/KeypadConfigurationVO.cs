/*
 * Holds the serializable keypad settings that KeypadInstaller copies into its own fields before it
 * binds anything: the user-interaction sound map, the autoplay lock flag, the free-spins total-win
 * mode and an optional keypad-modes asset.
 */
using System;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Keypad
{
    [Serializable]
    public class KeypadConfigurationVO
    {
        [UnityEngine.SerializeField]
        [Raltero.Slots.Audio.EnumSFX(typeof(UserInteractionSFX))]
        public AudioClipMap sfx;
        
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("Defines whether the Spin, Skip and Stop buttons are locked during autoplay")]
        public bool autoplayLocksSpinButtons;
        
        [UnityEngine.SerializeField]
        public FreespinsTotalWinMode freespinsTotalWinMode;

        [UnityEngine.SerializeField]
        public KeypadModesScriptableObject KeypadModesScriptableObject;
        
        /// <summary>
        /// The modes asset defaults to null, and with a null asset the installer skips the
        /// GlobalKeypadPM and modes-asset bindings.
        /// </summary>
        public KeypadConfigurationVO(AudioClipMap sfx, bool autoplayLockSpinButtons, FreespinsTotalWinMode freespinsTotalWinMode, KeypadModesScriptableObject keypadModesScriptableObject = null)
        {
            this.sfx = sfx;
            autoplayLocksSpinButtons = autoplayLockSpinButtons;
            this.freespinsTotalWinMode = freespinsTotalWinMode;
            KeypadModesScriptableObject = keypadModesScriptableObject;
        }
    }
}
