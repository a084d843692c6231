/*
 * Loads the scene at build index MainSceneIndex one frame after PerformLoad is called, rather than
 * automatically on Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainSceneDelayed : MonoBehaviour
{
    public int MainSceneIndex = 1;

    private IEnumerator LoadNextFrame()
    {
        yield return null;
        SceneManager.LoadScene(MainSceneIndex);
    }

    public void PerformLoad()
    {
        StartCoroutine(LoadNextFrame());
    }
}
