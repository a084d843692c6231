/*
 * Names dialog kinds; DEFAULT is -1, outside the 0 to 2 used by the real kinds.
 */
using com.norvedor.videobingo;
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
public enum ENUM_DIALOG_TYPE
{
    GenericDialog1,
    GenericDialog2,
    GenericPopup3,

    DEFAULT = -1
}
}
