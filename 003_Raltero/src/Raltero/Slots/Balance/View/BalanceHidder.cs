/*
 * Deactivates its game object at injection when no in-game toolbar service is bound or the toolbar
 * already has a balance widget; otherwise it is left as it is.
 */
using Raltero.Modules.Games;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Balance.View
{
    public class BalanceHidder : MonoBehaviour
    {
        [Inject]
        public void Init(IInGameToolbarService toolbar = null)
        {
            if (toolbar == null || toolbar.HasBalanceWidget)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
