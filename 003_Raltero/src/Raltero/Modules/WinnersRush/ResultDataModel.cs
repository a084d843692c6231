/*
 * Immutable IResultDataModel holding one Winners Rush result: ids, date, rank and chip and
 * medallion rewards, each set once by the constructor.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.WinnersRush
{
	public class ResultDataModel : IResultDataModel
	{
		public string Id { get; }
		public string AssignedId { get; }
		public DateTime Date { get; }
		public int Rank { get; }
		public long ChipReward { get; }
		public int MedallionReward { get; }

		public ResultDataModel(string id, string assignedId, DateTime date, int rank, long chipReward, int medallionReward)
		{
			Id = id;
			AssignedId = assignedId;
			Date = date;
			Rank = rank;
			ChipReward = chipReward;
			MedallionReward = medallionReward;
		}
	}
}
