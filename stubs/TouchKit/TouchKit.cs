// Stand-in for TouchKit (touch gesture library): TouchKit registry, TKRect, TKSwipeDirection and the swipe, tap, curve and any-touch recognizers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the gesture recognizers that are listening for touches.</summary>
public class TouchKit : MonoBehaviour
{
    private static readonly List<TKAbstractGestureRecognizer> Recognizers = new List<TKAbstractGestureRecognizer>();

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (!Recognizers.Contains(recognizer))
        {
            Recognizers.Add(recognizer);
        }
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        Recognizers.Remove(recognizer);
    }
}

/// <summary>A screen area in pixels.</summary>
public struct TKRect
{
    public float x;
    public float y;
    public float width;
    public float height;

    public TKRect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

[Flags]
public enum TKSwipeDirection
{
    Left = 1 << 0,
    Right = 1 << 1,
    Up = 1 << 2,
    Down = 1 << 3,
    UpLeft = 1 << 4,
    DownLeft = 1 << 5,
    UpRight = 1 << 6,
    DownRight = 1 << 7
}

public abstract class TKAbstractGestureRecognizer
{
}

public class TKSwipeRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

    public TKSwipeDirection completedSwipeDirection;
}

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKTapRecognizer> gestureRecognizedEvent;
}

public class TKCurveRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKCurveRecognizer> gestureRecognizedEvent;
    public event Action<TKAbstractGestureRecognizer> gestureCompleteEvent;

    /// <summary>Degrees of turning between two reports.</summary>
    public float reportRotationStep;

    public float deltaRotation;
}

/// <summary>Reports any touch that starts inside its area.</summary>
public class TKAnyTouchRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKAnyTouchRecognizer> onEnteredEvent;

    public TKRect boundaryFrame;

    public TKAnyTouchRecognizer(TKRect frame)
    {
        boundaryFrame = frame;
    }
}
