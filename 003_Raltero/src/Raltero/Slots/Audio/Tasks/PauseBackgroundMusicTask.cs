/*
 * Mutes the background music source and completes at once; the source is muted rather than
 * stopped, so its clip and loop state stay in place and the resume task only has to unmute it.
 */
using UnityEngine;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Audio.Tasks
{
	[SPKTask("PauseBackgroundMusicTasks")]
    public class PauseBackgroundMusicTask : AbstractTask
    {
	    private IAudioSources audioSources;

	    [Inject]
	    public void Initialize(IAudioSources audioSources)
	    {
		    this.audioSources = audioSources;
	    }
	    
	    public override void Execute()
	    {
		    audioSources.Music.mute = true; 
		    Complete();
	    }
    }
}
