/*
 * UI button component whose label property reads and writes the text of its serialized Text field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.Debug
{
    public class DebugTaskInfoButton : MonoBehaviour
    {
        [SerializeField] private Text textField;

        public string label
        {
            get { return textField.text; }
            set { textField.text = value; }
        }
    }
}
