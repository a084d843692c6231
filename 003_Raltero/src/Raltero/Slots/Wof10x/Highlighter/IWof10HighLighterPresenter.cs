/*
 * Plays or stops highlighter effects on the view given by SetView, and plays or skips the reel
 * spin sound.
 */
namespace Raltero.Slots.Wof10x.Highlighter {
    public interface IWof10HighLighterPresenter
    {
        void SetView(Wof10xHighlighterView view);
        void PlayEffect( EffectID id );
        void stopEffect();
        void PlayReelSpinSfx();
        void SkipReelSpinSfx();
    }
}
