/*
 * Forwards calls to its DoubleWheelView: Start passes the request to SetValues and RotateWheels
 * turns both wheels, so View must be assigned before either call.
 */
namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    public class DoubleWheelPresenter : IDoubleWheelPresenter, IDoubleWheelExecutor
    {
        public DoubleWheelView View { get; set; }

        public void Start(DoubleWheelRequestVO doubleWheelRequest)
        {
            View.SetValues(doubleWheelRequest);
        }

        public void RotateWheels()
        {
            View.RotateWheels();
        }
    }
}
