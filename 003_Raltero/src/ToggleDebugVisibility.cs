/*
 * Shows or hides the Canvas on the same GameObject by swipe: in debug builds, a swipe left hides a
 * visible canvas and a swipe right shows a hidden one. In other builds the canvas is disabled in
 * Awake and no swipe recognizer is registered, so it stays hidden.
 */
using Raltero.Slots.Logging;
using System;
using UnityEngine;

public class ToggleDebugVisibility : MonoBehaviour
{
    private Canvas debugCanvas;
    private TKSwipeRecognizer recognizer;

    void Awake()
    {
        debugCanvas = GetComponent<Canvas>();
        if (!Debug.isDebugBuild)
        {
            debugCanvas.enabled = false;
        }
    }

    void OnEnable()
    {
        if (Debug.isDebugBuild)
        {
            recognizer = new TKSwipeRecognizer();
            recognizer.gestureRecognizedEvent += OnGesture;
            TouchKit.addGestureRecognizer(recognizer);
        }
    }

    void OnDisable()
    {
        // Null when no recognizer was registered, as in non-debug builds; if removing it from
        // TouchKit throws, a warning is logged and the exception is not passed on.
        if (recognizer != null)
        {
            recognizer.gestureRecognizedEvent -= OnGesture;
            try
            {
                TouchKit.removeGestureRecognizer(recognizer);
            }
            catch (Exception)
            {
                Log.WARNING("TouchKit not avaiulable on disable Toggle Visibility Debug");
            }
            recognizer = null;
        }
    }

    private void OnGesture(TKSwipeRecognizer gesture)
    {
        if (debugCanvas == null)
        {
            return;
        }

        // Other swipe directions, and repeating the swipe that already applies, leave the canvas
        // as it is.
        if (debugCanvas.enabled)
        {
            if (gesture.completedSwipeDirection == TKSwipeDirection.Left)
            {
                debugCanvas.enabled = false;
            }
        }
        else
        {
            if (gesture.completedSwipeDirection == TKSwipeDirection.Right)
            {
                debugCanvas.enabled = true;
            }
        }
    }
}
