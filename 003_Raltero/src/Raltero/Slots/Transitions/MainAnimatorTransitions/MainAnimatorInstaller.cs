/*
 * An empty class: it declares no members and installs no bindings.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    public class MainAnimatorInstaller
    {
    }
}
