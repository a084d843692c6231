/*
 * Task registered as StartRespin that disables the spin button, selects a reel animation config
 * keyed by the current free reels, starts the spin scheduler and completes at once.
 */
namespace JackpotBoogie
{
	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.Keypad.Freespins;
	using Raltero.Slots.Reels.Models;
	using Raltero.Slots.Reels.Views;
	using Raltero.Slots.Sequences;
	using Zenject;
	using Raltero.Slots.Services.Providers;

	[SPKTask("StartRespin")]
	public class StartRespinTask : AbstractTask
	{
		[Inject]
		public void Init(IReelsAnimationChanger animationChanger, ISpinScheduler spinScheduler, IFreeSpinsKeypadExecutor freeSpinsKeypadExecutor,
			ISpinDataProvider spinDataProvider, RespinCurrentStepConfig respinCurrentStepConfig)
		{
			_animationChanger = animationChanger;
			_spinScheduler = spinScheduler;
			_freeSpinsKeypadExecutor = freeSpinsKeypadExecutor;
			_spinDataProvider = spinDataProvider;
			_respinCurrentStepConfig = respinCurrentStepConfig;
		}

		public override void Execute()
		{
			_freeSpinsKeypadExecutor.DisableSpinButton();
			
			SetReelsAnimationConfig();
			_spinScheduler.Start();
			
			Complete();
		}

		public void SetReelsAnimationConfig()
		{
			// The key is RESPIN plus the one-based number of each free reel, in the order the set
			// enumerates them; e.g. free reels 1, 2 and 3 give RESPIN_2_3_4.
			var key = "RESPIN";
			
			foreach(var i in _respinCurrentStepConfig.freeReelIndexes)
			{
				key += string.Format("_{0}", i+1);
			}
			
			_animationChanger.ChangeAnimationConfig(key);
		}
		
		private IReelsAnimationChanger _animationChanger;
		private ISpinScheduler _spinScheduler;
		private IFreeSpinsKeypadExecutor _freeSpinsKeypadExecutor;
		private ISpinDataProvider _spinDataProvider;
		
		private RespinCurrentStepConfig _respinCurrentStepConfig;
	}
}
