/*
 * On Start, sets Application.targetFrameRate to the serialized targetFPS, which defaults to 60.
 */
using UnityEngine;

public class SetTargetFramerate : MonoBehaviour
{
    [SerializeField]
    int targetFPS = 60;

	// Use this for initialization
	void Start ()
    {
        Application.targetFrameRate = targetFPS;
	}
}
