/*
 * Tile label for a Scatter Bucks amount: positive values are written with the given coin format,
 * while zero or negative values clear the text.
 */
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Utils;
using UnityEngine;


namespace Raltero.Slots.WinPresentation.Features.ScatterBucks
{
    public class ReelSymbolScatterBucksInfo : ReelSymbolInfo
    {
        [SerializeField] private TextFieldWrapper _textField;
        
        public void SetDisplayValue(long value, CoinFormat coinFormat)
        {
            _textField.text = value > 0 ? value.FormatCoins(coinFormat) : string.Empty;
        }
    }
}
