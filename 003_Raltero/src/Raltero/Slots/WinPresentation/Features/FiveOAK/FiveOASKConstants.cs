/*
 * Declares one shared constant, REQUIRED_WIN_COORDS, set to 5.
 */
namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    public class FiveOASKConstants
    {
        public const int REQUIRED_WIN_COORDS = 5;
    }
}
