/*
 * Applies the serialized targetFps to Application.targetFrameRate once, when this behaviour
 * starts.
 */
using UnityEngine;

public class SetTargetFPS : MonoBehaviour
{
    [SerializeField]
    private int targetFps = 60;

    void Start()
    {
        Application.targetFrameRate = targetFps;
    }
}
