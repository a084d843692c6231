/*
 * Adds an "Audio" group of buttons to the SRDebugger options panel. Each button resolves its
 * services from the container at the moment it is pressed: music control, or async loading of a
 * clip by name and playing it on the sound-effects source.
 */
using System;
using System.ComponentModel;
using Frame.AssetLoading;
using Frame.Debugger;
using Raltero.Modules.Audio;
using UnityEngine;

public class AudioSROptions : SROptions
{
    /// <summary>
    /// One shared container instance; it is registered once when the runtime starts.
    /// </summary>
    private static readonly AudioSROptions instance = new AudioSROptions();
    
    /// <summary>
    /// Unity calls this without any scene object, by default after the first scene has loaded.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }
    
    [Category("Audio")]
    [DisplayName("Play Music")]
    public void PlayMusic()
    {
        SRFrameUtil.GetContainer().Resolve<IMusicController>().PlayMusic(MusicTheme.MainLobby);
    }
    
    [Category("Audio")]
    [DisplayName("Stop Music")]
    public void StopMusic()
    {
        SRFrameUtil.GetContainer().Resolve<IMusicController>().StopMusic();
    }
    
    [Category("Audio")]
    [DisplayName("Play FX 3")]
    public void PlayFx3()
    {
        // Resolved before the load starts so the completion lambda can capture it.
        var audioSources = SRFrameUtil.GetContainer().Resolve<GrandAudioSources>();
        // The clip arrives asynchronously through the callback. PlayOneShot lets successive
        // presses overlap instead of restarting the same sound.
        SRFrameUtil.GetContainer().Resolve<IAssetLoadingService>().Instantiate<AudioClip>("Action on User-01-3 Buttons", clip =>
        {
            audioSources.SoundEffects.PlayOneShot(clip);
        });
    }
    
    [Category("Audio")]
    [DisplayName("Play FX 2")]
    public void PlayFx2()
    {
        var audioSources = SRFrameUtil.GetContainer().Resolve<GrandAudioSources>();
        SRFrameUtil.GetContainer().Resolve<IAssetLoadingService>().Instantiate<AudioClip>("Action on User-01-2 Buttons", clip =>
        {
            audioSources.SoundEffects.PlayOneShot(clip);
        });
    }
    
    [Category("Audio")]
    [DisplayName("Play FX 1")]
    public void PlayFx1()
    {
        var audioSources = SRFrameUtil.GetContainer().Resolve<GrandAudioSources>();
        SRFrameUtil.GetContainer().Resolve<IAssetLoadingService>().Instantiate<AudioClip>("Action on User-01", clip =>
        {
            audioSources.SoundEffects.PlayOneShot(clip);
        });
    }
}
