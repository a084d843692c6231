/*
 * Takes its ToasterHighlightView through a set-only property and has no other members.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public interface IToasterHighlightPresenter
    {
        ToasterHighlightView View { set; }
    }
}
