using UnityEngine;

namespace Raltero.Slots.Utils.Animators
{
    /// <summary>
    /// This class is for using in animator to set a string value in the components
    /// </summary>
    public class TextMeshProSetter : MonoBehaviour
    {
        [SerializeField] private TMPro.TextMeshPro[] _textMeshPros;

        /// <summary>
        /// Called from animation events; every listed TextMeshPro gets the same string.
        /// </summary>
        public void SetText(string text)
        {
            foreach (var textMeshPro in _textMeshPros)
            {
                textMeshPro.SetText(text);
            }
        }
    }
}
