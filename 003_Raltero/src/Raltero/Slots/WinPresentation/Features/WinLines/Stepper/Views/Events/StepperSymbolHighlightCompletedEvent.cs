/*
 * Empty MechanimAnimationEvent subtype; its type alone identifies the event.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views.Events
{
	public class StepperSymbolHighlightCompletedEvent : MechanimAnimationEvent
	{
	}
}
