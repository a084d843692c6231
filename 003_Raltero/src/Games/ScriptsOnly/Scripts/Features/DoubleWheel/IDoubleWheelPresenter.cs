/*
 * Gives read and write access to the DoubleWheelView.
 */
namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    public interface IDoubleWheelPresenter
    {
        DoubleWheelView View { get; set; }
    }
}
