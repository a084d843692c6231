/*
 * Tests the wiring between Frame and the seam, and the orchestration state machine. The first two
 * tests build a SceneContext, add installers, run it, and resolve bindings from its container.
 * EngineLoop.Reset is called before and after each of them. The last two tests build a
 * GameStateMachine by hand, with one trigger model shared by every state, and record each
 * transition as "Source>Destination".
 */
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Balance;
using Frame.Networking;
using Frame.Orchestration;
using Frame.Orchestration.StateMachine;
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Seam
{
    public class FrameWiringTests
    {
        [Fact]
        public void Signals_declared_by_the_seam_installer_reach_subscribers_through_the_scene_container()
        {
            // The closing reset is not in a finally block, so a failed assert skips it; this
            // opening reset then clears whatever the previous test left behind.
            EngineLoop.Reset();
            var scene = new GameObject("SceneContext");
            var context = scene.AddComponent<SceneContext>();
            context.Installers.Add(scene.AddComponent<OrchestratorMonoInstaller>());
            var seam = scene.AddComponent<SeamMonoInstaller>();
            seam.SelectedEnviroment = SeamMonoInstaller.Enviroment.Integration;
            seam.Integration = new SeamMonoInstaller.SerializedEnvironment { endPoint = "http://127.0.0.1:1/", appId = "app", appSecret = "a", userSecret = "u" };
            seam.BalanceConfiguration = new BalanceConfig { DefaultId = "token" };
            context.Installers.Add(seam);
            // Run installs the bindings, so every installer must be added before this call.
            context.Run();

            var bus = context.Container.Resolve<SignalBus>();
            var received = 0;
            // One subscription and one Fire must give exactly one delivery through the bus that
            // the container resolved.
            bus.Subscribe<UserLogOutSignal>(() => received++);
            bus.Fire(new UserLogOutSignal());

            Assert.Equal(1, received);
            // Assert.Same requires one shared instance behind both the class and the interface,
            // not two separate bindings.
            Assert.Same(context.Container.Resolve<BalanceModel>(), context.Container.Resolve<IBalanceModel>());
            EngineLoop.Reset();
        }

        [Fact]
        public void The_container_integration_scene_installer_binds_the_seam_spin_message_builder()
        {
            EngineLoop.Reset();
            var scene = new GameObject("SceneContext");
            var context = scene.AddComponent<SceneContext>();
            context.Installers.Add(scene.AddComponent<Raltero.ContainerIntegration.ContainerIntegrationInstaller>());
            context.Run();

            // IsType checks the exact type, so a subclass of SeamSpinMessageBuilder would fail.
            Assert.IsType<SeamSpinMessageBuilder>(context.Container.Resolve<ISpinMessageBuilder>());
            EngineLoop.Reset();
        }

        [Fact]
        public void A_state_machine_state_leaves_when_its_sequence_completes_or_waits_for_a_requested_trigger()
        {
            var triggers = new StateMachineTriggerModel();
            var breadcrumbs = new StateMachineBreadcrumbModel();
            // Every state shares the machine's trigger model. The auto flag decides whether a
            // state leaves as soon as its sequence completes.
            GameStateSequence State(string name, bool auto) => new GameStateSequence { Name = name, TransitionOnSequenceCompleted = auto, TriggerModel = triggers };
            var boot = State("BOOT", true);
            var login = State("LOGIN", false);
            var lobby = State("LOBBY", false);
            var machine = new GameStateMachine(boot, ScriptableObject.CreateInstance<Frame.Orchestration.Serializable.SerializableStateMachine>(), triggers, breadcrumbs);
            machine.Configure(boot).Permit(boot, login);
            machine.Configure(login).Permit(login, lobby);
            machine.Configure(lobby);
            var seen = new List<string>();
            machine.OnTransitioned(t => seen.Add(t.Source.Name + ">" + t.Destination.Name));

            // Initialize enters BOOT, whose sequence completes and moves it to LOGIN on its own.
            // LOGIN has auto off, so it stays there.
            machine.Initialize();
            Assert.Same(login, machine.State);

            // A transition requested on the shared trigger model moves the waiting LOGIN on to
            // LOBBY.
            triggers.RequestTransition("GUEST_LOGIN");
            Assert.Same(lobby, machine.State);
            Assert.Equal(new[] { "BOOT>LOGIN", "LOGIN>LOBBY" }, seen);
            // The breadcrumb holds the state left most recently, LOGIN, not the current LOBBY.
            Assert.Equal("LOGIN", breadcrumbs.LastState);
        }

        [Fact]
        public void A_substate_configured_again_for_its_transitions_enters_and_leaves_once()
        {
            var triggers = new StateMachineTriggerModel();
            var breadcrumbs = new StateMachineBreadcrumbModel();
            GameStateSequence State(string name, bool auto) => new GameStateSequence { Name = name, TransitionOnSequenceCompleted = auto, TriggerModel = triggers };
            var boot = State("BOOT", true);
            var hall = State("HALL", false);
            var game = State("GAME", true);
            var lobby = State("LOBBY", false);
            var machine = new GameStateMachine(boot, ScriptableObject.CreateInstance<Frame.Orchestration.Serializable.SerializableStateMachine>(), triggers, breadcrumbs);
            // GAME is configured twice: here as a substate of HALL, and again later for its
            // transition. The expected list shows that it still enters and leaves only once.
            machine.Configure(game).SubstateOf(hall);
            machine.Configure(boot).Permit(boot, game);
            machine.Configure(hall);
            machine.Configure(game).Permit(game, lobby);
            machine.Configure(lobby);
            var seen = new List<string>();
            machine.OnTransitioned(t => seen.Add(t.Source.Name + ">" + t.Destination.Name));

            machine.Initialize();

            Assert.Same(lobby, machine.State);
            // HALL never appears, because the machine goes straight from BOOT into its substate
            // GAME, and GAME's auto flag carries it on to LOBBY.
            Assert.Equal(new[] { "BOOT>GAME", "GAME>LOBBY" }, seen);
        }
    }
}
