using com.norvedor.videobingo;
using UnityEngine;
using Zenject;


namespace com.norvedor.videobingo
{
	/// <summary>
	/// This is the command where actual calculations should happen for caller speed
	/// call this when caller speed is changed
	/// </summary>
	public class CallerSpeedUpdateCommand : VBCommand
	{
		[Inject] public int speed { get; set; }
		[Inject] public CallerModel model { get; set; }
		[Inject] public CallerSpeedChanged CallerSpeedChanged { get; set; }
        [Inject] public VbSendAnalytics VbSendAnalytics { get; set; }
        

        public override void Execute()
		{
			// Skips base.Execute and calls Release directly at the end.
			model.speedIndex = speed;
			CallerSpeedChanged.Dispatch(model.speedIndex);

            // Analytics get a 1-based speed: index 0 is sent as 1. A negative index throws
            // OverflowException.
            var convertedValue = System.Convert.ToUInt16(model.speedIndex + 1);
            var vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.CallerSpeed, convertedValue);
            VbSendAnalytics.Dispatch(vo);

            Release();
		} 

	}
}
