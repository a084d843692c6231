/*
 * Holds a text asset in the Inspector for other code to read as configuration data.
 */
using UnityEngine;

public class FTUEConfig : MonoBehaviour
{
    public TextAsset configData;
    
    
}
