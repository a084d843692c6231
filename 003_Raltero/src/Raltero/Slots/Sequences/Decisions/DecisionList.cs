/*
 * Chooses which task to run by first match: decisions are checked in registration order, and the
 * first whose conditions all hold wins. When none match, a fresh EmptyTask is returned.
 */
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.Sequences.Decisions
{
	public class DecisionList : IDecisionList
	{
		private List<IDecision> decisions = new List<IDecision>();

		public ITask SequenceToExecute()
		{
			foreach (var decision in this.decisions)
			{
				if (decision.AreConditionsMet())
				{
					return decision.Sequence;
				}
			}

			return new EmptyTask();
		}

		/// <summary>
		/// Returns the decisions themselves, not their tasks, as objects in a new list.
		/// </summary>
		public List<object> GetAllSequences()
		{
			var myList = decisions.Select(x => x as object).ToList();
			return myList;
		}

		public void registerDecision(IDecision decision)
		{
			this.decisions.Add(decision);
		}
	}
}
