/*
 * Arms a one-shot reaction to the next bet change and completes immediately. When the bet model
 * next raises Updated, the handler sets the configured bool parameter on the animated view with
 * the given ID, then unsubscribes itself. The parameter name is hashed once in the constructor
 * with Animator.StringToHash, and that hash is reused for every update.
 */
using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney.Raltero.Slots.Animation.AnimatedViews.Tasks
{
    [SPKTask("MagicMoneySetAnimatedViewBoolTaskOnBetChanged", Description = "Sets boolean parameter on a animated view with specified ID when bet changed")]
    [SPKParameter("View ID", typeof(string), Index = 0)]
    [SPKParameter("Parameter", typeof(string), Index = 1)]
    [SPKParameter("Value", typeof(bool), Index = 2)]
    public class MagicMoneySetAnimatedViewBoolTaskOnBetChanged : AbstractTask
    {
        private string _viewID;
        private int _parameterHash;
        private bool _value;
        private IBetModel _betModel;
        
        private IAnimatedViewsExecutor _animatedViewsExecutor;

        public MagicMoneySetAnimatedViewBoolTaskOnBetChanged(string viewID, string parameter, bool value,
            IBetModel betModel,IAnimatedViewsExecutor animatedViewsExecutor)
        {
            _viewID = viewID;
            _parameterHash = Animator.StringToHash(parameter);
            _value = value;
            _betModel = betModel;
            _animatedViewsExecutor = animatedViewsExecutor;
        }

        public override void Execute()
        {
            // Removing the handler before adding it means a repeated Execute still leaves one
            // subscription, so the bool is set once per bet change.
            _betModel.Updated -= OnBetChanged;
            _betModel.Updated += OnBetChanged;
            Complete();
        }

        private void OnBetChanged()
        {
            _animatedViewsExecutor.SetBool(_viewID, _parameterHash, _value);
            // Unsubscribing here makes the reaction single-use; only another Execute arms it
            // again.
            _betModel.Updated -= OnBetChanged;
        }
    }
}
