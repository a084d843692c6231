/*
 * Supplies the time delta in seconds as a float.
 */
namespace Raltero.Slots.RalteroTime {

	public interface ITime {
		float GetTimeDeltaInSeconds();
	}
}
