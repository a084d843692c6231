/*
 * Debug IMGUI buttons at the top-right that create or destroy one prefab instance and unload
 * unused assets, then force a garbage collection.
 */
using UnityEngine;

public class LoadPrefabDebug : MonoBehaviour
{
    public GameObject gamePrefab;

    private GameObject gameInstance;

    private void OnGUI()
    {
        Rect rect = new Rect(Screen.width - 75, 5, 70, 30);

        if (gameInstance == null)
        {
            if (GUI.Button(rect, "Create"))
            {
                gameInstance = Instantiate(gamePrefab);
            }
        }
        else
        {
            if (GUI.Button(rect, "Destroy"))
            {
                Destroy(gameInstance);
                // Cleared at once because Destroy is deferred, so the next repaint shows Create.
                gameInstance = null;
            }
        }

        rect.y += 35;
        if (GUI.Button(rect, "GC"))
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
}
