namespace Raltero.Modules.MillionaireMachine {
	public partial class InitializeMMTask {
		/// <summary>
		/// The jackpot configuration is in; the machine is set up and the task completes once
		/// the service reports success.
		/// </summary>
		void InitMM() {
			_mmService.InitMillionaireMachine( Complete );
		}
	}
}
