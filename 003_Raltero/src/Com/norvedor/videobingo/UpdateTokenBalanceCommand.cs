using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Either sets the balance to amount or adds amount to it, and reports the old value, new value
    /// and delta.
    /// </summary>
    public class UpdateTokenBalanceCommand : VBCommand
    {
        [Inject]
        public long amount { get; set; }
        [Inject]
        public bool addAmount { get; set; }
        [Inject]
        public PlayerModel model { get; set; }
        [Inject]
        public OnTokenBalanceChanged OnTokenBalanceChanged { get; set; }
        [Inject]
        public CommonGameObjectRefs commonGameObjectRefs;
        [Inject]
        private IContainerManager containerManager;

        public override void Execute()
        {
            long amountBeforeAdd = model.tokenBalance;
            var changedAmount = amount;
            // In set mode the delta is new minus old; e.g. 100 to 80 gives -20.
            var deltaAmount = amount - amountBeforeAdd; // the difference between the amount and what is currently there
            if (addAmount)
            {
                changedAmount = amountBeforeAdd + amount;
                // This should never happen but no chance we will give people a negative token balance so clamp it at 0
                if (changedAmount < 0) changedAmount = 0;
                
                // In add mode the delta is the requested amount even when the clamp changed the
                // result; e.g. 10 plus -30 stores 0 but reports -30.
                deltaAmount = amount;
            }

            model.tokenBalance = changedAmount;
            containerManager.SetTokenBalance(model.tokenBalance);

            VBLog.LeaveBreadcrumb("UpdatedToken: " + model.tokenBalance);

            // Since this command is called on every amount change, we want to notify this
            // with either a positive or negative token value
            // Positive scenarios: awarding tokens from meta game, letting us know that the balance isn't the true balance
            // Negative scenarios: spinning in main game
            OnTokenBalanceChanged.Dispatch(amountBeforeAdd, changedAmount, deltaAmount);

            Release();
        }
    }
}
