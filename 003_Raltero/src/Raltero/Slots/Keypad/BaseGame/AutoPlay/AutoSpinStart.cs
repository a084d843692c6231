/*
 * Keypad button element with the autospin widget ID, adding nothing else.
 */
namespace Raltero.Slots.Keypad.BaseGame.AutoPlay
{
	public class AutoSpinStart : BaseButtonElement
	{
		public override KeypadElementID ID { get { return KeypadElementID.AUTO_SPIN_WIDGET; } }
	}
}
