/*
 * Cycles forced reel stops, and optionally replacement values, through every combination on
 * successive base-game spin requests, then stops forcing. Each time spin data updates, it waits a
 * frame, works out the win tier from the win multiple and stores the first stops string seen for
 * that game mode and tier. That string is the forced value while forcing, or the provider's actual
 * reel stops otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Zenject;

using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinTiersSystem;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.GameStates;

namespace Raltero.Slots.Debug
{
  public class DebugSpinsResolver: MonoBehaviour
  {
    [SerializeField]
    bool forceStops;

    [SerializeField]
    int[] reelsForceStopInitial;

    [SerializeField]
    bool useReplacements;

    [SerializeField]
    int replacementMaxValue = 10;

    [SerializeField]
    List<DebugSpins> debugSpins;

    [Inject]
    IReelsModel reelsModel;

    [Inject]
    IForceReelPM stopsForcer;

    [Inject]
    WinTiersModel winTiersModel;

    [Inject]
    ISpinDataProvider spinDataProvider;

    [Inject]
    IWinDataProvider winDataProvider;

    [Inject]
    SpinRequestedSignal spinRequestSignal;

    /// <summary>
    /// Upper bound for each reel's stop, one less than its symbol count; a reel of 20 symbols
    /// allows stops 0 to 19.
    /// </summary>
    int[] reelsLength;
    int[] reelsForceStop;
    int[] replacements;
    string forceReelValue;
    /// <summary>
    /// Keeps the first request after Start sending the initial stops unchanged.
    /// </summary>
    bool isFirstForceStop = true;

    /// <summary>
    /// Needs the injected fields to be set before Start. Reels beyond reelsForceStopInitial start
    /// at stop 0.
    /// </summary>
    public void Start()
    {
      var numberOfReels = reelsModel.GetNumberOfReels();
      reelsLength = new int[numberOfReels];
      reelsForceStop = new int[numberOfReels];
      replacements = new int[numberOfReels];

      for (int i = 0; i < numberOfReels; i++)
      {
        reelsLength[i] = reelsModel.GetNumberOfSymbolsOnReel(i) - 1;
        if (i < reelsForceStopInitial.Length)
        {
          reelsForceStop[i] = reelsForceStopInitial[i];
        }
        else
        {
          reelsForceStop[i] = 0;
        }

        replacements[i] = 0;
      }

      spinRequestSignal.Event += onSpinRequested;
      spinDataProvider.SpinDataUpdated += onSpinDataUpdated;
    }

    public void OnDestroy()
    {
      spinRequestSignal.Event -= onSpinRequested;
      spinDataProvider.SpinDataUpdated -= onSpinDataUpdated;
    }

    /// <summary>
    /// Ignored unless forceStops is set and GameState is the BASEGAME name. Reel 0 is the
    /// fastest-changing digit of both counters.
    /// </summary>
    void onSpinRequested()
    {
      var gameMode = spinDataProvider.GameState;

      if (forceStops)
      {
        if (gameMode == GameModeEnum.BASEGAME.ToString())
        {
          var replacementsChanged = false;
          if (useReplacements && !isFirstForceStop)
          {
            // Increments the lowest reel that is below replacementMaxValue and resets the reels
            // below it. If all reels sit at the maximum, all reset and nothing counts as changed,
            // so the stops advance instead.
            for (int i = 0; i < reelsLength.Length; i++)
            {
              var replacement = replacements[i];

              if (replacement < replacementMaxValue)
              {
                replacements[i]++;
                replacementsChanged = true;
                break;
              }
              else
              {
                replacements[i] = 0;
              }
            }
          }

          var forceStopsChanged = false;
          if (!replacementsChanged && !isFirstForceStop)
          {
            // Advances the stops the same way; for 3 reels of 5 symbols, [4,4,0] becomes [0,0,1].
            // A full wrap to all zeros ends the run in the else branch below.
            for (int i = 0; i < reelsLength.Length; i++)
            {
              var forceStop = reelsForceStop[i];

              if (forceStop < reelsLength[i])
              {
                reelsForceStop[i]++;
                forceStopsChanged = true;
                break;
              }
              else
              {
                reelsForceStop[i] = 0;
              }
            }
          }

          if (isFirstForceStop || replacementsChanged || forceStopsChanged)
          {
            forceReelValue = GetForceReelValue(reelsForceStop, useReplacements ? replacements : null);

            UnityEngine.Debug.Log($"[{ nameof(DebugSpinsResolver) }] : Forcing stop '{ forceReelValue }'");

            stopsForcer.ForceReel(forceReelValue, string.Empty);
          }
          else
          {
            // The combination space is exhausted, so the flag is cleared and the forcer is told to
            // stop.
            UnityEngine.Debug.Log($"[{ nameof(DebugSpinsResolver) }] : Stop forcing stops");

            forceStops = false;
            stopsForcer.StopForceReel();
          }

          isFirstForceStop = false;
        }
      }
    }

    void onSpinDataUpdated()
    {
      StartCoroutine(ProcessSpinResult());
    }

    /// <summary>
    /// The one-frame wait makes GameState and the win data be read in the frame after
    /// SpinDataUpdated fires. An unseen game mode gets a new entry with an empty list.
    /// </summary>
    IEnumerator ProcessSpinResult()
    {
      yield return null;

      var gameMode = spinDataProvider.GameState;
      var debugSpinsForGameMode = debugSpins.FirstOrDefault(x => x.gameMode == gameMode);
      if (debugSpinsForGameMode == null)
      {
        debugSpinsForGameMode = new DebugSpins
        {
          gameMode = gameMode,
          spins = new List<DebugSpin>()
        };

        debugSpins.Add(debugSpinsForGameMode);
      }

      var winTier = GetWinTier();
      var spinsIndex = debugSpinsForGameMode.spins.FindIndex(x => x.tier == winTier);
      if (spinsIndex == -1)
      {
        // While forcing, the value includes the replacements when they are enabled; otherwise it
        // is the actual stops, such as 7,0,12. Only the first spin per tier is stored.
        var debugSpin = new DebugSpin
        {
          tier = winTier,
          value = forceStops ? forceReelValue : GetForceReelValue(spinDataProvider.GetReelStops())
        };

        debugSpinsForGameMode.spins.Add(debugSpin);

        UnityEngine.Debug.Log(string.Format("[{0}] : New debug spin [{1}:{2}:{3}]", nameof(DebugSpinsResolver), gameMode, debugSpin.tier, debugSpin.value));
      }
    }

    /// <summary>
    /// Stops [3,1,0] alone give 3,1,0. Adding replacements [0,2,1] appends ],"replacement":[0,2,1,
    /// which closes one bracketed list and opens another. With zero reels, Remove receives -1 and
    /// throws.
    /// </summary>
    string GetForceReelValue(int[] forceReels, int[] replacements = null)
    {
      var sb = new StringBuilder();

      for (int i = 0; i < forceReels.Length; i++)
      {
        var value = forceReels[i];

        sb.Append(value);
        sb.Append(',');
      }

      sb.Remove(sb.Length - 1, 1); // remove last comma

      if (replacements != null)
      {
        sb.Append("],\"replacement\":[");
        for (int i = 0; i < replacements.Length; i++)
        {
          var value = replacements[i];

          sb.Append(value);
          sb.Append(',');
        }

        sb.Remove(sb.Length - 1, 1); // remove last comma
      }

      return sb.ToString();
    }

    /// <summary>
    /// A win approximately equal to zero is NONE. Otherwise the first tier in ascending enum value
    /// whose trigger range contains the multiple is returned, so on overlapping ranges the lower
    /// value wins.
    /// </summary>
    WinTiers GetWinTier()
    {
      var totalMultiple = winDataProvider.GetWinAsMultipleOfBet();
      if (Mathf.Approximately(totalMultiple, 0f))
      {
        return WinTiers.NONE;
      }
      else
      {
        foreach (WinTiers winTierType in Enum.GetValues(typeof(WinTiers)))
        {
          var isWinWithinTriggerRangeOfTier = winTiersModel.IsWinWithinTriggerRangeOfTier(totalMultiple, winTierType);
          if (isWinWithinTriggerRangeOfTier)
          {
            return winTierType;
          }
        }

        return WinTiers.NONE;
      }
    }

    [Serializable]
    public class DebugSpins
    {
      public string gameMode;
      public List<DebugSpin> spins;
    }

    [Serializable]
    public struct DebugSpin
    {
      public WinTiers tier;
      public string value;
    }
  }
}
