/*
 * Freezes and restores playback of animators, particle systems, audio sources and flip-book
 * animators under this object on the pause model's events. PauseMe stores what it touched, and
 * ResumeMe acts only on those stored arrays and then drops them, so components added during the
 * pause are left alone. OnDestroy unsubscribes and releases the arrays.
 */
using System;
using System.Linq;
using Raltero.Slots.GameIntegration.Model;
using Raltero.Slots.Rendering;
using UnityEngine;
using UnityEngine.Rendering;
using Zenject;

public class RootPauseResumeEnforcer : MonoBehaviour
{
    /// <summary>
    /// Snapshots filled by PauseMe; null before the first pause and after each resume.
    /// </summary>
    private Animator[] animators;
    private ParticleSystem[] particles;
    private AudioSource[] audios;
    private FlipBookAnimator[] flipBookAnimators;

    private IGamePauseModel model;

    [Inject]
    public void Init(IGamePauseModel model)
    {
        this.model = model;
        model.GamePaused += PauseMe;
        model.GameResumed += ResumeMe;
    }

    private void OnDestroy()
    {
        if (model != null)
        {
            model.GamePaused -= PauseMe;
            model.GameResumed -= ResumeMe;
            model = null;

            if (animators != null)
            {
                Array.Clear(animators, 0, animators.Length);
                animators = null;
            }

            if (particles != null)
            {
                Array.Clear(particles, 0, particles.Length);
                particles = null;
            }

            if (audios != null)
            {
                Array.Clear(audios, 0, audios.Length);
                audios = null;
            }

            if (flipBookAnimators != null)
            {
                Array.Clear(flipBookAnimators, 0, flipBookAnimators.Length);
                flipBookAnimators = null;
            }
        }
    }

    private void ResumeMe()
    {
        if (animators != null)
        {
            foreach (Animator anim in animators)
            {
                // Entries destroyed during the pause compare equal to null under Unity's equality
                // and are skipped.
                if (anim != null)
                {
                    // Restored to 1, not to a saved speed, so an animator that ran at another
                    // speed before the pause comes back at normal speed.
                    anim.speed = 1f;
                }
            }

            animators = null;
        }

        if (particles != null)
        {
            foreach (ParticleSystem particle in particles)
            {
                if (particle != null)
                {
                    // Play(false) affects only this system; children were captured on their own if
                    // they were playing.
                    particle.Play(false);
                }
            }

            particles = null;
        }

        if (audios != null)
        {
            foreach (AudioSource audio in audios)
            {
                if (audio != null)
                {
                    audio.UnPause();
                }
            }

            audios = null;
        }

        if (flipBookAnimators != null)
        {
            foreach (FlipBookAnimator flipBookAnimator in flipBookAnimators)
            {
                if (flipBookAnimator != null)
                {
                    flipBookAnimator.Resume();
                }
            }

            flipBookAnimators = null;
        }
    }

    private void PauseMe()
    {
        // Captures only active components on this object and its children; particles and audio are
        // kept only if playing, so a second pause before a resume replaces the snapshot and drops
        // the ones already paused.
        animators = transform.GetComponentsInChildren<Animator>();
        particles = transform.GetComponentsInChildren<ParticleSystem>().Where(p => p.isPlaying).ToArray();
        audios = transform.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying).ToArray();
        flipBookAnimators = transform.GetComponentsInChildren<FlipBookAnimator>();

        foreach (Animator anim in animators)
        {
            anim.speed = 0f;
        }

        foreach (ParticleSystem particle in particles)
        {
            particle.Pause();
        }

        foreach (AudioSource audio in audios)
        {
            audio.Pause();
        }

        foreach (FlipBookAnimator flipBookAnimator in flipBookAnimators)
        {
            flipBookAnimator.Pause();
        }
    }
}
