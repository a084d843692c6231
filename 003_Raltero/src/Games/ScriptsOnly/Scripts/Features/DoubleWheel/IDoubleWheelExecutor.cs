/*
 * Starts the double wheel from a request object, then rotates its wheels.
 */
namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    public interface IDoubleWheelExecutor
    {
        void Start(DoubleWheelRequestVO doubleWheelRequest);
        void RotateWheels();
    }
}
