/*
 * Declares meta-game option kinds (Click, Save) and, in another namespace, button option styles.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
    public enum E_MetaGameOptions
    {
        Click,
        Save
    }
}

namespace com.norvedor.videobingo
{
    public enum E_Metagame_Button_Options
    {
        Default, Normal, ProgressBar
    }
}
