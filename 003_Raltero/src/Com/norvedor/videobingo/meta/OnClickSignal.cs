/*
 * Declares a signal carrying a Vector2; ClickHandler sends press positions through it.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
    public class OnClickSignal : Signal<Vector2>
    {

    }
}
