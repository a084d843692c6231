/*
 * In each frame where the UILabel's text has changed, resets the label to its starting scale. It
 * then shrinks the label one unit at a time until the printed width fits lineWidth or the x scale
 * reaches 1.
 */
using UnityEngine;

namespace Raltero.Engine
{
    public class TextResizer : MonoBehaviour
    {
        private string _lastString = "";
        private UILabel _label;
        private Vector3 _ogScale;
        void Start()
        {
            _label = GetComponent<UILabel>();
            _ogScale = _label.transform.localScale;
        }

        void Update()
        {
            if (_lastString != _label.text)
            {
                // Restoring the starting scale first lets a shorter new text grow back instead of
                // keeping a size shrunk for earlier text.
                if (_label.transform.localScale != _ogScale)
                {
                    _label.transform.localScale = _ogScale;
                    _label.MarkAsChanged();
                }

                // Width is the printed size times the x scale. A width of 10 at scale 30 gives
                // 300; against lineWidth 250 the loop stops at scale 25, since 250 is not greater.
                int printsize = Mathf.RoundToInt(_label.font.CalculatePrintedSize(_label.text, true, UIFont.SymbolStyle.Colored).x * _label.transform.localScale.x);
                
                var localScale = _ogScale;
                while (printsize > _label.lineWidth && localScale.x > 1)
                {
                    localScale.x--;
                    localScale.y = localScale.x;
 
                    _label.transform.localScale = localScale;
                    printsize = Mathf.RoundToInt(_label.font.CalculatePrintedSize(_label.text, true, UIFont.SymbolStyle.Colored).x * _label.transform.localScale.x);
                    _label.MarkAsChanged();
                }

                
                _lastString = _label.text;
                
            }
        }
        
    }
}
