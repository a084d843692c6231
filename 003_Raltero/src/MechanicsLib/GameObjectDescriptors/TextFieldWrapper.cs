/*
 * Puts a single text property in front of either a legacy UI Text or a TMP_Text field. If neither
 * is present, it falls back to a stored string.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MechanicsLib.GameObjectDescriptors
{
    [Serializable]
    public class TextFieldWrapper
    {
        [SerializeField]
        private Text UIUTextField;

        [SerializeField]
        private TMP_Text TMPTextField;
        private string fallBackValue = ""; 
        
        /// <summary>
        /// When a GameObject has both components, the legacy Text one wins.
        /// </summary>
        public TextFieldWrapper(GameObject parent)
        {
            if (parent.GetComponent<Text>() != null)
            {
                this.UIUTextField = parent.GetComponent<Text>();
            }
            else if (parent.GetComponent<TMP_Text>() != null)
            {
                this.TMPTextField = parent.GetComponent<TMP_Text>();
            }
        }

        public TextFieldWrapper()
        {
        }
        
        public string text
        {
            get
            {
                if (this.UIUTextField != null)
                {
                    return this.UIUTextField.text;
                }

                if (this.TMPTextField != null)
                {
                    return this.TMPTextField.text;
                }

                return fallBackValue;
            }

            set
            {
                if (this.UIUTextField != null)
                {
                    this.UIUTextField.text = value;
                }
                else if (this.TMPTextField != null)
                {
                    // Only the TMP path converts the two-character sequence backslash-n into a
                    // real newline; legacy Text gets the value unchanged.
                    this.TMPTextField.text = value.Replace(@"\n", "\n");
                }

                // Updated on every set, so with no text component the getter returns whatever was
                // last assigned.
                this.fallBackValue = value;
            }
        }
    }
}
