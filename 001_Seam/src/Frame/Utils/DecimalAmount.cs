/*
 * Decimal display options with explicit values from zero to three.
 */
using System;

namespace Frame.Utils
{
    public enum DecimalAmount
    {
        Single = 0,
        Double = 1,
        DoubleZero = 2,
        Two = 3,
    }
}
