/*
 * Sequence task that subscribes to the bet model and, on the next bet change, sets one animator
 * bool on the named animated view. Execute subscribes and completes at once. The handler removes
 * itself on the first Updated event, so each execution reacts to a single bet change.
 */
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom;
using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.RandomDraw.Models;
using Raltero.Slots.Reels.RandomDraw.Presenter;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MonteCarlo
{
    [SPKTask("MCDisableToasterOnBetChange")]
    [SPKParameter("View ID", typeof(string), Index = 0)] 
    [SPKParameter("Parameter", typeof(string), Index = 1)] 
    [SPKParameter("Value", typeof(bool), Index = 2)]
    public class MMToasterOnBetChange : AbstractTask
    {
        private IBetModel _betModel;
        private string viewID;
        private int parameterHash;
        private bool value;
        private IAnimatedViewsExecutor animatedViewsExecutor;

        [Inject]
        public void Init(IBetModel betModel,
            string viewID,
            string parameter,
            bool value,
            IAnimatedViewsExecutor animatedViewsExecutor)
        {
            _betModel = betModel;   
            this.viewID = viewID;
            // Hashed once at injection, so the handler passes the precomputed hash.
            parameterHash = Animator.StringToHash(parameter);
            this.value = value;
            this.animatedViewsExecutor = animatedViewsExecutor;
        }

        public override void Execute()
        {
            // Each execution adds its own subscription, so running the task twice before a bet
            // change sets the bool twice on that change.
            _betModel.Updated+= OnBetChanged;
            Complete();
        }

        private void OnBetChanged()
        {
            animatedViewsExecutor.SetBool(viewID, parameterHash, value);
            _betModel.Updated -= OnBetChanged;
        }
    }
}
