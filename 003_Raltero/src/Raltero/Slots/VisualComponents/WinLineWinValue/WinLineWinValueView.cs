/*
 * Text label for a win line's value. It is hidden on Start, shown by Show with the formatted win
 * at the given height, and hidden again by Hide.
 */
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.VisualComponents.WinLineWinValue
{
    public class WinLineWinValueView : MonoBehaviour
    {
        public void Start()
        {
            gameObject.SetActive(false);
        }

        public void Show(long win, float height)
        {
            gameObject.GetComponent<TextMesh>().text = FormattingTools.FormatCoins(win);

            var currentXpos = gameObject.transform.position.x;
            var currentZpos = gameObject.transform.position.z;
            // Only y changes; x and z keep the object's current world position.
            gameObject.transform.position = new Vector3(currentXpos, height, currentZpos);

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
