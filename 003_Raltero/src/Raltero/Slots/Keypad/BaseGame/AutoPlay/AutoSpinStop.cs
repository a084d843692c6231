/*
 * Keypad element with the autospin stop ID; its Enable and Disable overrides do nothing.
 */
namespace Raltero.Slots.Keypad.BaseGame.AutoPlay
{
	public class AutoSpinStop : BaseKeypadElement
	{
		public override KeypadElementID ID { get { return KeypadElementID.AUTO_SPIN_STOP; } }

		public override void Enable() { }

		public override void Disable() { }
	}
}
