/*
 * Ranks dialogs LOW, MEDIUM, HIGH; DEFAULT is an alias equal to LOW.
 */
using com.norvedor.videobingo;
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
public enum ENUM_DIALOG_PRIORITY
{
    LOW,
    MEDIUM,
    HIGH,

    DEFAULT = LOW
}
}
