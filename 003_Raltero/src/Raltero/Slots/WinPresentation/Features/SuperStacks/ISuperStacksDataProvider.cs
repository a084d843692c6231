/*
 * Declares a try-style lookup that reports whether super stack info exists and hands it out.
 */
namespace Raltero.Slots.WinPresentation.Features.SuperStacks {
    public interface ISuperStacksDataProvider {
        bool TryGetSuperStackInfo(out SuperStackInfo info);
    }
}
