/*
 * Keeps a vibration on/off setting in PlayerPrefs under the injected key, and vibrates the
 * handheld only while it is on.
 */
using UnityEngine;

namespace Frame.VibrationManager
{
    public class VibrationManagerService : IVibrationManagerService
    {
        private readonly string _preferenceKey;

        private bool _isEnabled;
        public bool IsEnabled 
        {
            get {
                return _isEnabled;
            }
            set {
                _isEnabled = value;
                // Every assignment writes PlayerPrefs and flushes it at once.
                Save();
            }
        }

        public VibrationManagerService(string preferenceKey)
        {
            _preferenceKey = preferenceKey;
            // A missing key reads as 1, so vibration starts enabled; assigning through the
            // property also stores that value right away.
            IsEnabled = PlayerPrefs.GetInt(_preferenceKey, 1) == 1;
        }

        private void Save()
        {
            PlayerPrefs.SetInt(_preferenceKey, IsEnabled ? 1 : 0);
            PlayerPrefs.Save();
        }

        public void Vibrate()
        {
            if(IsEnabled) {
                Handheld.Vibrate(); 
            }
        }
    }
}
