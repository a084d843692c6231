/*
 * A UI click handler that switches between the Base and FreeSpins tile sets and writes the current
 * set into a text field. The injected selector is cast to TileViewAbstractFactory. Any set other
 * than Base switches back to Base.
 */
using Raltero.Slots.Tiles.Factories;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Tiles.Overrides
{
    public class ToggleOverridesTestButton : MonoBehaviour
    {
        TileViewAbstractFactory selector;

        [SerializeField]
        public Text textField;

        [Inject]
        public void Init(ITileSetSelector SELECTA)
        {
            selector = SELECTA as TileViewAbstractFactory;
            textField.text = "Symbols: " + selector.GetCurrentTileSymbolSet().ToString();
        }

        public void OnClick()
        {
            if (selector.GetCurrentTileSymbolSet() == TileSymbolSets.Base)
            {
                selector.SelectTileSet(TileSymbolSets.FreeSpins);
                textField.text = "Symbols: " + selector.GetCurrentTileSymbolSet().ToString();
            }
            else
            {
                selector.SelectTileSet(TileSymbolSets.Base);
                textField.text = "Symbols: " + selector.GetCurrentTileSymbolSet().ToString();
            }
        }
    }
}
