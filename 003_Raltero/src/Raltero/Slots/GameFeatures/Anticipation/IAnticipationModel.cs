/*
 * Anticipation state: a write-only Playing setter next to IsPlaying, a clip-loop flag, and a list
 * of anticipation configurations.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Anticipation {
  public enum AnticipationSFX {
    AnticipationLoop
  }

  public interface IAnticipationModel {
    bool Playing { set; }
    bool AnticipationAudioClipLooped { get; }

    bool IsPlaying();

    List<AnticipationConfiguration> AnticipationConfigurations { get; }
  }
}
