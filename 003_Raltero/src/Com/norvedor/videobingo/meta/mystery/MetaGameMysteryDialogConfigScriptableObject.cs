using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.mystery
{
    /// <summary>
    /// This is the scriptable object class for Meta Mystery config for dialog
    /// </summary>
    public class MetaGameMysteryDialogConfigScriptableObject : ScriptableObject
    {
        /// <summary>
        /// Lists are set in the Unity inspector. Nothing here enforces unique level or room ids.
        /// </summary>
        public List<MetaGameIntroOutroData> MetaScreenIntroOutroData;
        public List<MetaGameFTUEData> MetaGameFTUEData;
        public List<MetaGameRoomData> MetaGameRoomData;

    }
}
