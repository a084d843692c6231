/*
 * Orchestration task that asks the promotion service for today's promotions, optionally clearing
 * its cache first, and completes on success. With no network, or when the request fails, it raises
 * OnTaskFail and does not complete on its own; an abort completes it at once.
 */
using System;
using Frame.Logger;
using Frame.Orchestration.Serializable;
using Frame.Purchases;
using Frame.Orchestration;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Promotions
{
    /// <summary>
    /// A task for getting promotions.
    /// </summary>
    public class FetchPromotionsTask : TimedAbstractTask, IAbortable
    {
        [Inject] private IPromotionService _promotionsService;

        private bool _promotionsRequestedAndPending;
        private readonly bool _cleanCache;
        
        public Action<ITask> OnTaskFail;

        /// <summary>
        /// Any text that is not a boolean literal, such as yes, leaves the flag false; true or
        /// false in any letter case parse normally.
        /// </summary>
        public FetchPromotionsTask(string cleanCache)
        {
            Boolean.TryParse(cleanCache, out _cleanCache);
        }
        
        public void Abort()
        {
            Complete();
        }
        
        public override void Execute()
        {
            // The reachability check runs before base.Execute, so an offline run fails without the
            // base execution step.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                FetchPromotionsFail();
                return;
            }

            base.Execute();
            _promotionsRequestedAndPending = true;
            if (_cleanCache)
            {
                _promotionsService.CleanCache();
            }
            
            _promotionsService.GetTodayPromotionsAsync(
                result => { Complete(); }, 
                () => { FetchPromotionsFail(); });
        }
        
        protected override void Complete()
        {
            base.Complete();
            _promotionsRequestedAndPending = false;
        }
        
        private void FetchPromotionsFail()
        {
            OnTaskFail?.Invoke(this);
        }
    }
}
