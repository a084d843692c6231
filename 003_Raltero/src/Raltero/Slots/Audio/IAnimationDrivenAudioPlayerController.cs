/*
 * Plays audio by string id on separate channels. These are one-shot clips, main and secondary
 * music with volume control, a looping clip, and independent loops that can be stopped one at a
 * time or all together. PlayMusic and PlaySecondaryMusic return a float.
 */
namespace Raltero.Slots.Audio {
  public interface IAnimationDrivenAudioPlayerController {
    void PlayOneShotClip(string id);

    float PlayMusic(string id);
    
    void PlayMusicWithoutChangingVolume(string id);
    
    void ChangeMusicVolume(float newVolume);

    void StopMusic();



    
    float PlaySecondaryMusic(string id);
    
    void ChangeSecondaryMusicVolume(float newVolume);

    void StopSecondaryMusic();

    
    
    
    void StopAudioClip();
    
    void PlayAudioClipLoop(string id);

    void PlayIndependentAudioClipLoop(string id);

    void StopIndependentAudioClipLoop(string id);

    void StopAllIndependentAudioClipLoops();
  }
}
