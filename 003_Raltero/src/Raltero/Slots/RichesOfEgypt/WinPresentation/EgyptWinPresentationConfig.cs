/*
 * Sets up this game's win presentation once the container initializes it: Initialize asks six
 * factory classes for one decision each, registers all of them in one DecisionList and hands that
 * list to the scheduler. Each factory is created through the injected instantiator, so its own
 * injected dependencies are filled before its Create is called. Both fields must be injected
 * before Initialize runs.
 */
using Raltero.Slots.Sequences.Decisions;
using Raltero.Slots.WinPresentation.System;
using UnityEngine.Assertions;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.WinPresentation
{
    public class EgyptWinPresentationConfig : IInitializable
    {
        [Inject]
        public IWinPresentationScheduler scheduler;
        [Inject]
        public IInstantiator instantiator;

        public void Initialize()
        {
            // The decisions are registered in the order below, with the exit-from-free-spins
            // decision first and the plain no-win decision last.
            var decisionList = new DecisionList();
            decisionList.registerDecision(CreateExitFreespinsDecision());
            decisionList.registerDecision(CreateEnterFreespinsDecision());
            decisionList.registerDecision(CreateHasWinInFreespinsDecision());
            decisionList.registerDecision(CreateHasWinDecision());
            decisionList.registerDecision(CreateFreespinsWithNoWinDecision());
            decisionList.registerDecision(CreateNoWinDecision());
            scheduler.SetDecisionList(decisionList);
        }

        /// <summary>
        /// Each helper builds a fresh factory, takes the decision from its Create, and keeps no
        /// reference to the factory.
        /// </summary>
        IDecision CreateHasWinDecision()
        {
            return instantiator.Instantiate<HasWinDecisionFactory>().Create();
        }

        IDecision CreateHasWinInFreespinsDecision()
        {
            return instantiator.Instantiate<FreespinsHasWinDecisionFactory>().Create();
        }

        IDecision CreateEnterFreespinsDecision()
        {
            return instantiator.Instantiate<IntroToFreespinsDecisionFactory>().Create();
        }

        IDecision CreateExitFreespinsDecision()
        {
            return instantiator.Instantiate<ExitFromFreespinsDecisionFactory>().Create();
        }

        IDecision CreateFreespinsWithNoWinDecision()
        {
            return instantiator.Instantiate<FreespinsWithNoWinDecisionFactory>().Create();
        }

        public IDecision CreateNoWinDecision()
        {
            return instantiator.Instantiate<NoWinDecisionFactory>().Create();
        }
    }
}
