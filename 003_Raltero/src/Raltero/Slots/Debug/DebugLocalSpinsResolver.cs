/*
 * Steps through reel stop combinations one base-game spin at a time and records one sample spin
 * for each game mode and win tier pair. Each spin request advances an odometer of replacement
 * values and reel stops and pushes the result to the stop forcer, then switches forcing off once
 * every combination has been used. After spin data updates, it waits a frame, classifies the win
 * tier and stores the latest raw spin result from the signal bus under that mode and tier.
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
using Raltero.Slots.Utils.Json;
using Seam.SDK.Utils.Json;

namespace Raltero.Slots.Debug
{
  public class DebugLocalSpinsResolver: MonoBehaviour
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

    [Inject]
    SignalBus signalBus;

    /// <summary>
    /// Highest stop index each reel may take, its symbol count minus one.
    /// </summary>
    int[] reelsLength;
    int[] reelsForceStop;
    int[] replacements;
    string forceReelValue;
    /// <summary>
    /// JSON of the latest raw spin result; it stays null until the first
    /// RawSpinResultReceivedSignal arrives.
    /// </summary>
    string rawSpinData;
    /// <summary>
    /// Makes the first forced spin use the initial stops as they are instead of advancing them.
    /// </summary>
    bool isFirstForceStop = true;

    /// <summary>
    /// Uses the [Inject] fields, so Zenject must have filled them before Start runs. When the
    /// initial stops are shorter than the reel count, they are padded with 0, and any extra entries
    /// are ignored.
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
      signalBus.Subscribe<RawSpinResultReceivedSignal>(onRawSpinDataReceived);
    }

    public void OnDestroy()
    {
      spinRequestSignal.Event -= onSpinRequested;
      spinDataProvider.SpinDataUpdated -= onSpinDataUpdated;
      signalBus.TryUnsubscribe<RawSpinResultReceivedSignal>(onRawSpinDataReceived);
    }

    /// <summary>
    /// Acts only while forceStops is on and GameState equals the BASEGAME name. Replacements
    /// advance first, and stops advance only when the replacement odometer wraps, so every
    /// replacement set is tried for each stop set.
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
            // Carry step: the first reel below replacementMaxValue is incremented and the loop
            // ends, while lower reels at the maximum reset to 0. With a maximum of 10, [10,2,0]
            // becomes [0,3,0]. If every reel is at the maximum, all of them reset and
            // replacementsChanged stays false.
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
            // Same carry over the stops, where reel i runs from 0 to reelsLength[i]. With five
            // symbols per reel, [4,0,0] becomes [0,1,0]. When every reel wraps back to 0, nothing
            // has changed and forcing ends below.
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
            // Every combination has been forced, so forcing is switched off for later spins.
            UnityEngine.Debug.Log($"[{ nameof(DebugSpinsResolver) }] : Stop forcing stops");

            forceStops = false;
            stopsForcer.StopForceReel();
          }

          isFirstForceStop = false;
        }
      }
    }

    void onRawSpinDataReceived(RawSpinResultReceivedSignal signal)
    {
      rawSpinData = JsonHelpers.Serialize(signal.data);
    }

    void onSpinDataUpdated()
    {
      StartCoroutine(ProcessSpinResult());
    }

    /// <summary>
    /// Yielding once means GameState and the win multiple are read in the next frame, not inside
    /// the SpinDataUpdated callback.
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
      // Only the first spin for each mode and tier pair is kept; later spins of the same tier are
      // ignored.
      if (spinsIndex == -1)
      {
        var debugSpin = new DebugSpin
        {
          tier = winTier,
          value = rawSpinData
        };

        debugSpinsForGameMode.spins.Add(debugSpin);

        UnityEngine.Debug.Log(string.Format("[{0}] : New local debug spin [{1}:{2}]", nameof(DebugSpinsResolver), gameMode, debugSpin.tier));
      }
    }

    /// <summary>
    /// Joins the values with commas. Stops [3,1,0] with replacements [0,2,1] give
    /// 3,1,0],"replacement":[0,2,1, whose brackets balance only inside an outer pair. An empty
    /// stops array makes Remove get start index -1 and throw ArgumentOutOfRangeException.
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
    /// A multiple approximately equal to zero maps to NONE. Otherwise tiers are tested in
    /// Enum.GetValues order, which is sorted by underlying value, and the first tier whose trigger
    /// range holds the multiple is returned; NONE is returned if none match.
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
