/*
 * Accepts a TileAnimationController to attach to the bridged animator.
 */
namespace Raltero.Slots.Tiles.Animation
{
    public interface IMechanimTileControllerBridge {
        void AttachAnimatorController(TileAnimationController controller);
    }
}
