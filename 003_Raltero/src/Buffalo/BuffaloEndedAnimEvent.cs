/*
 * State behaviour whose OnStateExited tells the stampede view that the buffalo animation has
 * ended.
 */
using Raltero.Slots.Animation;

namespace Buffalo
{
	public class BuffaloEndedAnimEvent : MechanimAnimationEvent
	{
		public BuffaloEndedAnimEvent()
		{
			
		}
	}
}
