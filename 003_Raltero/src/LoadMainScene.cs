/*
 * Loads the scene at build index MainSceneIndex one frame after Start, through a coroutine that
 * yields once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour
{
    public int MainSceneIndex = 1;

    void Start()
    {
        StartCoroutine(LoadNextFrame());
    }

    private IEnumerator LoadNextFrame()
    {
        yield return null;
        SceneManager.LoadScene(MainSceneIndex);
    }
}
