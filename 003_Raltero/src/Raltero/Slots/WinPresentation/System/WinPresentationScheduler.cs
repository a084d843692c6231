/*
 * Runs one win-presentation sequence chosen from a decision list and reports when it ends.
 * SetDecisionList must be called before Execute, which asks the list for a sequence, subscribes to
 * its completion and to the abort signal, then starts it. An abort is passed on only when the
 * sequence implements IAbortable. On completion, the abort handler is removed and OnComplete is
 * raised.
 */
namespace Raltero.Slots.WinPresentation.System {

	using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
	using Raltero.Slots.Sequences;
	using Raltero.Slots.Sequences.Decisions;
	using global::System;
	using global::System.Collections.Generic;
	using Zenject;

	public class WinPresentationScheduler : IWinPresentationScheduler, IDisposable {
		IDecisionList decisions;

		AbortWinPresentationRequestedSignal abortRequestedSignal;

		ITask sequence;

		public event Action OnComplete;

		[Inject]
		public void Init(AbortWinPresentationRequestedSignal stopSpinRequestedSignal) {
			abortRequestedSignal = stopSpinRequestedSignal;
		}

		public void Execute() {
			sequence = decisions.SequenceToExecute();
			sequence.Completed += OnWinPresentationComplete;
			abortRequestedSignal.Event += OnAbortWinPresentationRequested;
			sequence.Execute();
		}

		public void SetDecisionList(IDecisionList decisions) {
			this.decisions = decisions;
		}

		public void OnWinPresentationComplete(ITask sender) {
			sender.Completed -= OnWinPresentationComplete;
			Complete();
		}

		public void OnAbortWinPresentationRequested() {
			if (sequence is IAbortable abortableSequence) {
				abortableSequence.Abort();
			}
		}

		public void Complete() {
			abortRequestedSignal.Event -= OnAbortWinPresentationRequested;
			OnComplete?.Invoke();
		}

		/// <summary>
		/// The cast assumes the chosen sequence is a TaskSequence; any other ITask throws
		/// InvalidCastException.
		/// </summary>
		public HashSet<ITask> GetRunningTasks() {
			return ((TaskSequence)sequence).GetRunningTasks();
		}

		public List<ITask> GetExecutedTasks() {
			return ((TaskSequence)sequence).GetExecutedTasks();
		}

		public List<Object> GetAllTaskSequences() {
			return decisions.GetAllSequences();
		}

		public void Dispose() {
			OnComplete = null;
		}
	}
}
