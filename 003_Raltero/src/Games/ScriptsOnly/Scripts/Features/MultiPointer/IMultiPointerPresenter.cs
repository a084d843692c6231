/*
 * Gives read and write access to the MultiPointerView.
 */
namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    public interface IMultiPointerPresenter
    {
        MultiPointerView View { get; set; }
        
    }
}
