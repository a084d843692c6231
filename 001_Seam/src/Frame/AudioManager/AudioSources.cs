/*
 * Hands out extra AudioSources routed to mixer groups, and runs the audio manager's start-up as an
 * orchestration task. AudioSources creates each source through an injected factory delegate,
 * routes it to the given channel or the default one, and tracks it in a set.
 * InitAudioManagerServiceTask calls the manager's Initialize so that saved volumes are applied.
 */
using System;
using System.Collections.Generic;
using Frame.Orchestration;
using Frame.Logger;
using UnityEngine;
using UnityEngine.Audio;

namespace Frame.AudioManager
{
    public class AudioSources : IAudioSources
    {
        public delegate AudioSource AudioSourceCreationMethod();

        private AudioSourceCreationMethod _createAudioSource;

        private HashSet<AudioSource> _activeAudiosources = new HashSet<AudioSource>();

        protected AudioMixerGroup defaultChannel;

        public AudioSources(AudioSourceCreationMethod createAudioSource, IAudioManagerService service,
            string defaultGroupName)
        {
            _createAudioSource = createAudioSource;

            // The default channel is looked up once at construction, so it can be null if the
            // mixer has no group with that name.
            defaultChannel = service.GetAudioMixerGroup(defaultGroupName);
        }

        public AudioSource GetIndependentAudioSource(AudioMixerGroup channel = null)
        {
            var audioSource = _createAudioSource.Invoke();
            // A null channel argument means the source is routed to the default group.
            audioSource.outputAudioMixerGroup = channel == null ? defaultChannel : channel;
            _activeAudiosources.Add(audioSource);
            return audioSource;
        }

        public void RemoveAudioSource(AudioSource audioSource)
        {
            _activeAudiosources.Remove(audioSource);
            // The output group is cleared before Destroy, so the source stops routing into the
            // mixer at once, even though Destroy only takes effect later in the frame.
            audioSource.outputAudioMixerGroup = null;
            UnityEngine.Object.Destroy(audioSource);
            _activeAudiosources.Clear();
        }
    }
    
    public class InitAudioManagerServiceTask : TimedAbstractTask
    {
        private IAudioManagerService manager;

        public InitAudioManagerServiceTask(IAudioManagerService manager)
        {
            this.manager = manager;
        }

        public override void Execute()
        {
            try
            {
                base.Execute();
               
                // This runs after base.Execute, so any timing set up by the base task also covers
                // the volume load.
                manager.Initialize();
            }
            catch (Exception ex)
            {
                RalteroLog.LogHandledException(ex);
            }
            finally
            {
                // Complete runs in finally, so the orchestration continues even when Initialize
                // throws; the exception is only logged.
                Complete();
            }
        }
    }

}
