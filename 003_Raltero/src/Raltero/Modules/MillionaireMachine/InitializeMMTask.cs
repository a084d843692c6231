/*
 * Runs a timed task that fetches the jackpot configuration named by the Millionaire Machine
 * service, passing InitMM as the success callback and ConfigurationFailed as the failure callback.
 * Both the failure path and Abort finish the task through Complete. With no network, the task
 * reports failure through OnTaskFail instead.
 */
using System;
using Frame.Orchestration;
using Raltero.Common.Logger;
using Raltero.Services.ProgressiveJackpot;

namespace Raltero.Modules.MillionaireMachine {
	public partial class InitializeMMTask : TimedAbstractTask, IAbortable {
		readonly IProgressiveJackpotService _jackpotService;
		readonly IMillionaireMachineService _mmService;

		public Action<ITask> OnTaskFail;

		public InitializeMMTask( IProgressiveJackpotService jackpotService, IMillionaireMachineService mmService ) {
			_jackpotService = jackpotService;
			_mmService = mmService;
		}

		public override void Execute() {
			// With no network the task returns before base.Execute, so the timed part never starts
			// and nothing calls Complete here.
			if ( UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable ) {
				IntializeMMFail();
				return;
			}

			base.Execute();
			_jackpotService.GetJackpotConfiguration( _mmService.JackpotName, InitMM, ConfigurationFailed );
		}

		/// <summary>
		/// A failed fetch is logged and the task still completes.
		/// </summary>
		void ConfigurationFailed() {
			RalteroLog.LogError( "Jackpot Configuration fetch failed for the Millionaire Machine" );
			Complete();
		}

		public void Abort() {
			Complete();
		}

		void IntializeMMFail() {
			OnTaskFail?.Invoke( this );
		}
	}
}
