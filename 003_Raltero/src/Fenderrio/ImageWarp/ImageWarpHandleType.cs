/*
 * Twelve warp handles: four corners clockwise from top-left, then two Bezier handles per edge, in
 * top, right, bottom, left order.
 */
using UnityEngine;

namespace Fenderrio.ImageWarp
{
    public enum ImageWarpHandleType
    {
        CornerTL,
        CornerTR,
        CornerBR,
        CornerBL,
        TopBezierHandleA,
        TopBezierHandleB,
        RightBezierHandleA,
        RightBezierHandleB,
        BottomBezierHandleA,
        BottomBezierHandleB,
        LeftBezierHandleA,
        LeftBezierHandleB,
    }

}
