/*
 * Shows this object only if the injected user model's user has Facebook linked, decided once at
 * injection.
 */
using Frame.Authentication;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Shop
{
    public class DealView : MonoBehaviour
    {
        [Inject]
        private void Init(IUserModel userModel)
        {
            gameObject.SetActive(userModel.User.HasFacebook);
        }
    }
}
