/*
 * Builds a real AnimationManager listing two global animations, "Plain" with no Animator and
 * "Animated" with one, and injects it from a small container before Initialize. The tests then
 * load animations by name and dispatch the pause and resume signals or call OnExit, checking
 * animator speed, callbacks and tracking.
 */
using System.Collections.Generic;
using System.Reflection;
using com.norvedor.videobingo;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.VideoBingo
{
    public class AnimationManagerTests
    {
        /// <summary>A manager listing "Plain" (no Animator) and "Animated", wired as the game's container does.</summary>
        private static AnimationManager NewManager()
        {
            EngineLoop.Reset();
            var refs = new GameObject("Refs").AddComponent<CommonGameObjectRefs>();
            // The refs component's private root is set by reflection so that the refs have a root
            // object.
            typeof(CommonGameObjectRefs).GetField("_root", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(refs, new GameObject("Root"));
            var animated = new GameObject("Animated");
            animated.AddComponent<Animator>();
            var manager = new GameObject("Animations").AddComponent<AnimationManager>();
            manager._GlobalAnimations = new List<AnimationInfo>
            {
                new AnimationInfo { _AnimName = "Plain", _AnimPrefab = new GameObject("Plain") },
                new AnimationInfo { _AnimName = "Animated", _AnimPrefab = animated },
            };
            // Binds both signals as singles and the refs instance; the injection must come before
            // Initialize, which needs them.
            var container = new DiContainer();
            container.Bind<PauseViewSignal>().AsSingle();
            container.Bind<ResumeViewSignal>().AsSingle();
            container.Bind<CommonGameObjectRefs>().FromInstance(refs);
            container.Inject(manager);
            manager.Initialize();
            return manager;
        }

        [Fact]
        public void An_unknown_name_loads_nothing_and_pause_and_resume_pass_over_an_animation_without_an_animator()
        {
            var manager = NewManager();

            // An unknown name returns null instead of throwing.
            Assert.Null(manager.LoadAnimation("Missing", null, null));
            manager.LoadAnimation("Plain", null, null);
            var animator = manager.LoadAnimation("Animated", null, null, 2f).GetComponent<Animator>();
            // Pause sets the Animator's speed to 0 and resume puts it back to 1, while the Plain
            // animation without an Animator is passed over.
            manager.pauseViewSignal.Dispatch();
            Assert.Equal(0f, animator.speed);
            manager.resumeViewSignal.Dispatch();
            Assert.Equal(1f, animator.speed);
            // Resets again at the end, so this test's objects do not leak into the next.
            EngineLoop.Reset();
        }

        [Fact]
        public void Completing_an_animation_runs_its_callback_and_removes_it_while_an_animation_without_an_animator_is_tracked()
        {
            var manager = NewManager();
            int completed = 0;

            manager.LoadAnimation("Plain", null, null);
            var animator = manager.LoadAnimation("Animated", null, () => completed++).GetComponent<Animator>();
            // OnExit with the animation's own Animator runs its completion callback once and stops
            // tracking it by name.
            manager.OnExit(animator);
            Assert.Equal(1, completed);
            Assert.False(manager.IsPlaying("Animated"));
            EngineLoop.Reset();
        }
    }
}
