/*
 * In Awake, wraps the current text of each listed TextMeshPro label with the serialized prefix and
 * suffix.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.Wof3d.Paytable.Views
{
    public class Wof3dPaytableDecoratorView : MonoBehaviour
    {
        [SerializeField] private List<TextMeshProUGUI> _texts;
        [SerializeField] private string _prefix;
        [SerializeField] private string _sufix;

        /// <summary>
        /// Set after the first wrap so labels that already carry the prefix and suffix are not
        /// wrapped again.
        /// </summary>
        private bool _decorated;
        
        private void Awake()
        {
            if (!_decorated)
            {
                foreach (var text in _texts)
                {
                    text.text = _prefix + text.text + _sufix;
                }

                _decorated = true;
            }
        }
    }
}
