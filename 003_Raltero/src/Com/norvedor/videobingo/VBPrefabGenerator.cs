/*
 * Component that holds settings for a generated prefab: its type (common, main game or meta game),
 * a tlcName and the main prefab. Init falls back to the component's own GameObject when no main
 * prefab is set.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace com.norvedor.videobingo
{
  public class VBPrefabGenerator : MonoBehaviour
  {
    public const  string       PHONE           = "phone";
    public const  string       TABLET          = "tablet";
    public const  string       PREFAB_EXTENSION = ".prefab";
    public enum VBPrefabType {
                               VB_common, VB_maingame, VB_metagame
    }

    /// <summary>
    /// FormerlySerializedAs keeps values that were saved under the old field name vbMain.
    /// </summary>
    [ FormerlySerializedAs( "vbMain" ) ] public GameObject mainPrefab;

    public VBPrefabType prefabType;

    public string tlcName                  = "";
    private string bundleResourcesRootPath = "";

    private string phonePrefabName = "";
    private string tabletPrefabName = "";
    private string mainPrefabName = "";

    public void Init()
    {
      if ( mainPrefab == null )
      {
        mainPrefab = gameObject;
      }
    }
  }
}
