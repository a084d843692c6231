/*
 * Read-only view of one result entry: identifiers, date, rank, and chip and medallion rewards.
 */
using System;

namespace Raltero.Modules.WinnersRush {
  public interface IResultDataModel {
    string Id { get; }
    string AssignedId { get; }
    DateTime Date { get; }
    int Rank { get; }
    long ChipReward { get; }
    int MedallionReward { get; }
  }
}
