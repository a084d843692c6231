/*
 * Holds spin-request configuration: the serialized ways count, game id and game-specific keys,
 * plus runtime debug state for forcing reel stops or replaying a local spin. The two forcing modes
 * exclude each other. ForceReel clears the local-spin flag, ForceLocalSpin clears the reel flag,
 * and StopForceReel clears both. The spin service reads IsLocalSpinForced and LocalSpinData when a
 * response arrives.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using UnityEngine;

namespace Raltero.Slots.Services.SpinService {
  [System.Serializable]
  public class RemoteConfigVO {
    [SerializeField]
    private int numberOfWays;
    [SerializeField]
    private GameSpecificValuesConfigVO _gameSpecificValuesConfigVo;

    private bool forceReels = false;
    private bool isLocalSpinForced = false;
    private string localSpinData;
    private string forcedReelStops;
    private string forcedExtraArgs;
    private string updatedMathModel;

    // Seam Variables
    private string legName;

    private string segmentName;

    public GameSpecificValuesConfigVO GameSpecificValuesConfigVo => _gameSpecificValuesConfigVo;

    public int NumberOfWays => numberOfWays;

    [SerializeField]
    private string debugPanelForcedOutcomeParams = "&forceOutcome={\"reels\":[[$REELSTOPS]]}";

    [SerializeField]
    // data field id key to identify game states.
    private string seamGameId = "pelvonia.empress_of_time";

    private string debugPanelForcedOutcome = "";

    public RemoteConfigVO() {
    }

    public RemoteConfigVO(int numberOfWays) {
      this.numberOfWays = numberOfWays;
    }

    public string GameId {
      get {
        return seamGameId;
      }
      set { seamGameId = value; }
    }

    public string UpdatedMathModel {
      get {
        return updatedMathModel;
      }
      set { updatedMathModel = value; }
    }

    public string LegName {
      get { return legName; }
      set { legName = value; }
    }

    public string SegmentName {
      get { return segmentName; }
      set { segmentName = value; }
    }

    /// <summary>
    /// Builds a new value object on each call from the template and the last values given to
    /// ForceReel. Both of those values are null until ForceReel is first called.
    /// </summary>
    public ForcedOutcomeVO ForcedOutcomeParams() {
      ForcedOutcomeVO forcedOutcomeParams =
        new ForcedOutcomeVO(debugPanelForcedOutcomeParams, forcedReelStops, forcedExtraArgs);
      return forcedOutcomeParams;
    }

    public bool IsForcedReels() {
      return forceReels;
    }
    public bool IsLocalSpinForced => isLocalSpinForced;
    public string LocalSpinData => localSpinData;

    /// <summary>
    /// Extra arguments default to empty, so a later call without them replaces any given earlier.
    /// </summary>
    public void ForceReel(string value, string extraArgs = "") {
      forcedReelStops = value;
      forcedExtraArgs = extraArgs;
      forceReels = true;
      isLocalSpinForced = false;
    }

    public void ForceLocalSpin(string spinData) {
      isLocalSpinForced = true;
      localSpinData = spinData;
      forceReels = false;
    }

    public void StopForceReel() {
      forceReels = false;
      isLocalSpinForced = false;
    }
  }
}
