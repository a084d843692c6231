/*
 * Sequence task that arms a one-shot listener. On the next bet change it sets a bool parameter on
 * the animated view with the given ID. The task itself completes at once.
 */
using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using System;
using UnityEngine;

namespace Raltero.Slots.Wof10x
{
    [SPKTask("Wof10XSetAnimationViewOnBetChangedTask.cs", Description = "Sets boolean parameter on a animated view with specified ID when bet changed")]
    [SPKParameter("View ID", typeof(string), Index = 0)]
    [SPKParameter("Parameter", typeof(string), Index = 1)]
    [SPKParameter("Value", typeof(bool), Index = 2)]
    public class Wof10XSetAnimationViewOnBetChangedTask : AbstractTask
    {
        private string _viewID;
        private int _parameterHash;
        private bool _value;
        private IBetModel _betModel;
        private IAnimatedViewsExecutor _animatedViewsExecutor;

        public Wof10XSetAnimationViewOnBetChangedTask(string viewID, string parameter, bool value, IBetModel betModel, IAnimatedViewsExecutor animatedViewsExecutor)
        {
            _viewID = viewID;
            // The parameter name is hashed once here, so each bet change only passes the hash.
            _parameterHash = Animator.StringToHash(parameter);
            _value = value;
            _betModel = betModel;
            _animatedViewsExecutor = animatedViewsExecutor;
        }

        public override void Execute()
        {
            // Removing before adding keeps a single subscription when the task runs again before a
            // bet change.
            _betModel.Updated -= OnBetChanged;
            _betModel.Updated += OnBetChanged;
            Complete();
        }

        private void OnBetChanged()
        {
            _animatedViewsExecutor.SetBool(_viewID, _parameterHash, _value);
            // One-shot: after the first bet change the value is not applied again until the task
            // runs again.
            _betModel.Updated -= OnBetChanged;
        }
    }
}
