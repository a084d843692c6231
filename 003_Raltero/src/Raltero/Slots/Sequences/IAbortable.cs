/*
 * Anything whose running work can be stopped through Abort.
 */
namespace Raltero.Slots.Sequences {
    public interface IAbortable {
        void Abort();
    }
}
