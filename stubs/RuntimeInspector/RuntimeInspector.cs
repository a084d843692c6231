// Stand-in for RuntimeInspector (in-game hierarchy/inspector asset): RecycledListItem, the row type list adapters create.
using UnityEngine;

namespace RuntimeInspectorNamespace
{
    public class RecycledListItem : MonoBehaviour
    {
    }
}
