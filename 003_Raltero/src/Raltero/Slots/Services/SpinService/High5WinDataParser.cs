/*
 * Turns one spin record into win data for display. It builds the final symbol grid from the
 * record's stops and the base or bonus reel strips, finds the cells of multiplier symbols, and
 * converts ways, payline and scatter outcomes into win lines with cell coordinates. Multiplier
 * outcomes are handled first because the ways coordinate lookup takes the multiplier symbols they
 * collect. Between calls the parser keeps the last grid, its winning cells and its record, plus a
 * snapshot from the base spin that triggered free spins; the next call uses these to rebuild the
 * grid after a tumble, so calls must come in spin order.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.MathModel.Pelvonia;
using Raltero.Slots.MathModel.Pelvonia.VO;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Symbols;
using UnityEngine;
using Raltero.Slots.GameFeatures.Paytable;

namespace Raltero.Slots.Services.SpinService {
  public class High5WinDataParser {
    /// <summary>
    /// Returned by FindWildCharacter when no cell matches; a substitution is recorded only when the
    /// result differs from it.
    /// </summary>
    private const int NOT_FOUND = -1;
    private readonly IFinalStopsGridModel finalStopsGridModel;
    private readonly IHigh5SymbolsModel high5SymbolsModel;
    private readonly ISpinDataProvider spinDataProvider;
    private readonly IReelsReplacementModel reelReplacementModel;
    private readonly ISubstitutionModel _substitutionModel;
    private readonly IPaylinesModel _paylinesModel;

    /// <summary>
    /// Grid and distinct winning cells of the last parsed spin. The tumbling adjustment reads them
    /// on the next call, before PopulateWinData overwrites them at its end.
    /// </summary>
    private List<List<int>> _previousGrid;
    /// <summary>
    /// Snapshot of the base spin that triggered free spins, set together with _beforeFSSpinRecord.
    /// It is kept through the bonus so the first base spin afterwards can tumble from the pre-bonus
    /// grid.
    /// </summary>
    private List<List<int>> _beforeFSGrid;
    private Vector2[] _beforeFSWinCoords;
    private Vector2[] _previousWinCoords;
    private SpinRecord _previousSpinRecord;
    private SpinRecord _beforeFSSpinRecord;

    private readonly IHigh5InitConfigModel _initConfigModel;

    public High5WinDataParser(
        IFinalStopsGridModel finalStopsGridModel,
        IHigh5SymbolsModel high5SymbolsModel,
        ISpinDataProvider spinDataProvider,
        IReelsReplacementModel reelsReplacementModel,
        ISubstitutionModel substitutionModel,
        IPaylinesModel paylinesModel,
        IHigh5InitConfigModel initConfigModel) {
      this.finalStopsGridModel = finalStopsGridModel;
      this.high5SymbolsModel = high5SymbolsModel;
      this.spinDataProvider = spinDataProvider;
      reelReplacementModel = reelsReplacementModel;
      _substitutionModel = substitutionModel;
      _paylinesModel = paylinesModel;
      _initConfigModel = initConfigModel;
    }

    /// <summary>
    /// Builds the WinDataVO in three passes over the outcomes, then records this spin's grid,
    /// winning cells and record for the next call.
    /// </summary>
    public WinDataVO PopulateWinData(SpinRecord spinRecord) {
      // Counts the multiplier outcomes handled so far; the n-th such outcome asks
      // FindWildCharacter for its n-th matching cell, counting from zero.
      var substitutionCounter = 0;
      List<WinLineVO> winLineVoList = new List<WinLineVO>();
      var finalPositionGrid =
        finalStopsGridModel.GetFinalPositionGrid(
          spinRecord.stops,
          spinRecord.replacement,
          spinRecord.bonus
            ? _initConfigModel.GetBonusReelStrips()
            : _initConfigModel.GetBasegameReelStrips()
        );

      List<SubstitutionVO> substitutions = new List<SubstitutionVO>();
      List<Vector2> multiplierOutcome = new List<Vector2>();
      List<int> multiplierSymbols = new List<int>();

      // Runs before the win passes so multiplierSymbols is complete when ways coordinates are
      // looked up.
      foreach (var outcome in spinRecord.outcomes) {
        if (outcome.type == "RandomMultiplierOutcome") {
          HandleMultiplierOutcomes(finalPositionGrid, outcome, substitutionCounter, ref multiplierSymbols,
            ref multiplierOutcome, ref substitutions);
          substitutionCounter++;
        }
      }

      foreach (var outcome in spinRecord.outcomes) {
        if (outcome.type == "WaysOutcome") {
          // Each ways or payline outcome passes the current grid through the tumbling adjustment
          // again before its coordinates are read.
          finalPositionGrid = CalculateTumblingFinalPositionGrid(spinRecord, finalPositionGrid);

          Vector2[] voCoordinates = finalStopsGridModel.GetWinningCoordinatesForReelStops(finalPositionGrid,
            outcome.winningType,
            outcome.ofAKindCount, outcome.rightToLeft, spinRecord.bonus, multiplierSymbols).ToList().ToArray();
          var name = high5SymbolsModel.GetSymbolForId(outcome.winningType).Name;
          winLineVoList.Add(new WinLineVO(name, outcome.numberOfWays.ToString(), voCoordinates, outcome.creditsValue,
            outcome.ofAKindCount, outcome.winningType, outcome.numberOfWays, false));
        }
        else if (outcome.type == "PaylineOutcome") {
          string name = high5SymbolsModel.GetSymbolForId(outcome.winningType).Name;
          finalPositionGrid = CalculateTumblingFinalPositionGrid(spinRecord, finalPositionGrid);

          Vector2[] paylineOutcomeCoordinates = finalStopsGridModel.GetWinningCoordinatesForPayline(finalPositionGrid,
            outcome.winningType,
            outcome.ofAKindCount,
            outcome.rightToLeft,
            outcome.paylineIndex,
            spinRecord.bonus);

          winLineVoList.Add(new WinLineVO(name, outcome.paylineIndex.ToString(), paylineOutcomeCoordinates,
            outcome.creditsValue, outcome.ofAKindCount, outcome.winningType, outcome.numberOfWays, false));
        }
      }

      // Passed after every multiplier outcome has been handled, as an empty list when there were
      // none.
      _substitutionModel.SetSpinSubstitutions(substitutions);

      foreach (var outcome in spinRecord.outcomes) {
        if (outcome.type == "ScatterOutcome") {
          string name = high5SymbolsModel.GetSymbolForId(outcome.winningType).Name;
          List<Vector2> scatterOutcomeCoordinates = new List<Vector2>();
          // Scatter cells come straight from the record's pairs, first value as x and second as y,
          // without reading the grid.
          foreach (var pair in outcome.pairs) {
            scatterOutcomeCoordinates.Add(new Vector2(pair[0], pair[1]));
          }

          var winLineVO = new WinLineVO(name, "-1", scatterOutcomeCoordinates.ToArray(), outcome.creditsValue,
            outcome.ofAKindCount, 1, false);
          winLineVO.IsScatterOutcome = true;
          winLineVoList.Add(winLineVO);
        }
      }

      WinDataVO win = new WinDataVO(winLineVoList.ToArray(), spinRecord.creditsWon);
      win.TumblingOccurs = spinRecord.tumblingOccurs;

      _previousGrid = finalPositionGrid;
      // Duplicates are dropped, so a cell shared by several wins is stored once; two lines both
      // using (1,2) leave a single (1,2).
      _previousWinCoords = winLineVoList
                          .SelectMany(x => x.WinCoordinates)
                          .Distinct()
                          .ToArray();

      // Only a base spin that triggers the bonus updates the snapshot, so it survives every free
      // spin until play returns to the base game.
      if (!spinRecord.bonus && spinRecord.bonusTriggered) {
        _beforeFSGrid = finalPositionGrid;
        _beforeFSWinCoords = winLineVoList
                            .SelectMany(x => x.WinCoordinates)
                            .Distinct()
                            .ToArray();
        _beforeFSSpinRecord = spinRecord;
      }

      _previousSpinRecord = spinRecord;
      return win;
    }

    /// <summary>
    /// Returns the grid unchanged on the first call or when no rule applies. On the first base spin
    /// after free spins, if the spin before the bonus tumbled, the grid is rebuilt from the
    /// pre-bonus grid and cells. Otherwise it is rebuilt from the last grid and cells if the last
    /// spin tumbled and did not trigger the bonus.
    /// </summary>
    private List<List<int>> CalculateTumblingFinalPositionGrid(SpinRecord spinRecord,
      List<List<int>> finalPositionGrid) {
      // Attempting to handle special cases that the API is not exporting correctly
      if (_previousSpinRecord != null) {
        if (IsTumblingSpinAfterFreespins(spinRecord)) {
          finalPositionGrid = finalStopsGridModel.GetTumblingFinalPositionGrid(finalPositionGrid, _beforeFSGrid,
            _beforeFSWinCoords.ToList());
        }
        else if (WasPreviousTumblingSpin() && !IsEnteringFreespins()) {
          finalPositionGrid = finalStopsGridModel.GetTumblingFinalPositionGrid(finalPositionGrid, _previousGrid,
            _previousWinCoords.ToList());
        }
      }

      return finalPositionGrid;
    }

    private bool WasPreviousTumblingSpin() {
      return _previousGrid != null && _previousWinCoords != null && _previousSpinRecord.tumblingOccurs;
    }

    /// <summary>
    /// True only on the first base spin after free spins, where the last record was a bonus spin
    /// and this one is not.
    /// </summary>
    private bool IsTumblingSpinAfterFreespins(SpinRecord spinRecord) {
      return _beforeFSGrid != null && _beforeFSWinCoords != null
                                   && _previousSpinRecord.bonus // is freespin
                                   && !spinRecord.bonus // not freespin
                                   && _beforeFSSpinRecord.tumblingOccurs; // Tumbling before freespin
    }

    private bool IsEnteringFreespins() {
      return _previousSpinRecord.bonusTriggered;
    }

    /// <summary>
    /// Walks the symbol grid, outer list then inner list, and counts each symbol that matches a
    /// substitution entry with the same name and multiplier. Returns the outer index of the match
    /// whose zero-based count equals wildCharacterCounter, or NOT_FOUND. Example: with counter 1
    /// and matches in outer lists 0 and 3, it returns 3.
    /// </summary>
    private int FindWildCharacter(List<List<int>> finalPositionGrid, int wildCharacterCounter, int multiplier) {
      var number = 0;
      var pos = 0;
      var col = 0;
      List<List<High5SymbolVO>> finalSymbolsGrid = high5SymbolsModel.GetSymbols(finalPositionGrid);
      var substitutions = reelReplacementModel.GetSubstitutionList();
      foreach (var row in finalSymbolsGrid) {
        foreach (var symbol in row) {
          foreach (var substitution in substitutions) {
            if (substitution.Name == symbol.Name && substitution.Multiplier == multiplier) {
              if (number == wildCharacterCounter) {
                return col;
              }

              number++;
            }
          }

          pos++;
        }

        col++;
      }

      return NOT_FOUND;
    }

    private void HandleMultiplierOutcomes(List<List<int>> finalPositionGrid, SpinOutcome outcome,
      int substitutionCounter, ref List<int> multiplierSymbols, ref List<Vector2> multiplierOutcome,
      ref List<SubstitutionVO> substitutionsList) {
      // The search resumes just after the last cell found, so several outcomes for the same symbol
      // land on different cells. Example: after a last cell of (2,1), the search resumes at column
      // 2 row 2, then scans column 3 from row 0.
      var startCol = (multiplierOutcome.Count == 0 ? 0 : (int) multiplierOutcome[multiplierOutcome.Count - 1].x);
      var startRow = (multiplierOutcome.Count == 0 ? 0 : (int) multiplierOutcome[multiplierOutcome.Count - 1].y + 1);
      var found = false;

      for (var i = startCol; i < finalPositionGrid.Count; i++) {
        if (found) {
          break;
        }

        for (var j = startRow; j < finalPositionGrid[i].Count; j++) {
          if (finalPositionGrid[i][j] == outcome.symbol) {
            multiplierOutcome.Add(new Vector2(i, j));
            if (!multiplierSymbols.Contains(outcome.symbol)) {
              multiplierSymbols.Add(outcome.symbol);
            }
            found = true;
            break;
          }
        }

        startRow = 0;
      }

      var name = high5SymbolsModel.GetSymbolForId(outcome.winningType).Name;
      var substitutionIndex = FindWildCharacter(finalPositionGrid, substitutionCounter, outcome.multiplier);
      // Requires a cell found by this call, so the position attached to the substitution belongs
      // to this outcome.
      if (substitutionIndex != NOT_FOUND & found) {
        substitutionsList.Add(new SubstitutionVO(name, "", substitutionIndex, outcome.multiplier,
          multiplierOutcome[multiplierOutcome.Count - 1]));
      }
    }
  }
}
