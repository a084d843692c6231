/*
 * Forwards Execute to the controller's NoDeal. It has no mouse handler, so Execute runs only when
 * something calls it.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;
namespace Scripts.Raltero.Slots.GameFeatures.Dond.Views
{
    public class DondNoDealExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;
        public void Execute()
        {
            _miniGameController.NoDeal();
        }
    }
}
