/*
 * Spins the wheel to a prize index out of prizesCount, or rotates it by a delta.
 */
namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Views {
    public interface IPrizeWheelView {
        void Spin( int prizeIndex, int prizesCount );
        void Rotate( float delta );
    }
}
