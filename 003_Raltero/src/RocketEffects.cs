/*
 * Two public methods raise firework audio events through the event manager; the launch one also
 * destroys the ignition effect object.
 */
using UnityEngine;

public class RocketEffects : MonoBehaviour {
  public GameObject ignitionEffect;

  public void DestroyIgnitionEffect() {
    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("FireworkLaunch"));
    Destroy(ignitionEffect);
  }

  public void PlayExplosionAudio() {
    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("FireworkExplosion"));
  }
}
