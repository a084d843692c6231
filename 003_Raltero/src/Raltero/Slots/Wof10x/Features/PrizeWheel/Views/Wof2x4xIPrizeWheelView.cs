/*
 * Spins the wheel to a prize index out of prizesCount, or rotates it by a delta.
 */
namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Views {
    public interface Wof2x4xIPrizeWheelView {
        void Spin( int prizeIndex, int prizesCount );
        void Rotate( float delta );
    }
}
