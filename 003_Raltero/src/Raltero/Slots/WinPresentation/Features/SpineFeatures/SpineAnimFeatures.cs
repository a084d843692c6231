/*
 * Declares six empty subclasses of MechanimAnimationEvent. They carry no members of their own, so
 * they are told apart only by their types: attention, expand, fade, idle, idle-expanded and slide.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.StateMachine;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.SpineFeatures
{
    public class SpineAnimatorEventAttention : MechanimAnimationEvent
    {
    }

    public class SpineAnimatorEventExpand : MechanimAnimationEvent
    {
    }

    public class SpineAnimatorEventFade : MechanimAnimationEvent
    {
    }

    public class SpineAnimatorEventIdle : MechanimAnimationEvent
    {
    }

    public class SpineAnimatorEventIdleExpanded : MechanimAnimationEvent
    {
    }

    public class SpineAnimatorEventSlide : MechanimAnimationEvent
    {
    }
}
