/*
 * Chooses how content scales to the screen: fill and crop, fit width, or fit height.
 */
namespace Raltero.Slots.Rendering
{
    public enum ScaleStrategy
    {
        FILL_SCREEN_AND_CROP,
        FIT_WIDTH,
        FIT_HEIGHT
    }
}
