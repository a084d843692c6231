/*
 * Keeps up to 32 on/off flags in the public value; each method turns its argument into a bit
 * position with Convert.ToInt32.
 */
using System;

namespace Games.CalneVel.Utils
{
    public class BitField
    {
        public UInt32 value;

        public void SetBit<B>(B bit)
        {
            value |= (1u << Convert.ToInt32(bit));
        }

        public void UnsetBit<B>(B bit)
        {
            value &= ~(1u << Convert.ToInt32(bit));
        }

        public bool IsSetBit<B>(B bit)
        {
            return (value & (1u << Convert.ToInt32(bit))) != 0;
        }

        public override string ToString()
        {
            // Pads to 32 digits, so after SetBit(3) the text is 28 zeros followed by 1000.
            return Convert.ToString(value, 2).PadLeft(32, '0');
        }
    }
}
