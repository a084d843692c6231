/*
 * Receives its JackpotAnimatorView through a write-only property with no getter.
 */
namespace Raltero.Slots.StarsAndSevens
{
    public interface IJackpotAnimatorPresenter
    {
        JackpotAnimatorView view { set; }
    }
}
