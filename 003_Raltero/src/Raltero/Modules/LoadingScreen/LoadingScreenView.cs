/*
 * Loading progress bar driven by a fraction held in _percentage. Setting and increasing both clamp
 * it to 0–1, reset sets it to zero, and every change copies the value into the Image's fill
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.LoadingScreen
{
    public class LoadingScreenView : MonoBehaviour, ILoadingScreen
    {
        
        [SerializeField] private Image progressBar;
        private float _percentage;
        
        /// <summary>
        /// Shows the stored value, so progress set before this first frame is kept rather than
        /// lost.
        /// </summary>
        void Start()
        {
            progressBar.fillAmount = 0.0f;
            UpdateBar();
        }

        
        public void SetProgress(float normalizedProgress)
        {
            _percentage = Mathf.Clamp01(normalizedProgress);
            UpdateBar();
        }

        public void ResetProgress()
        {
            _percentage = 0.0f;
            UpdateBar();
        }

        public void IncreaseProgress(float normalizedIncrease)
        {
            _percentage = Mathf.Clamp01(_percentage + normalizedIncrease);
            UpdateBar();
        }

        private void UpdateBar()
        {
            progressBar.fillAmount = _percentage;
        }
        
    }
}
