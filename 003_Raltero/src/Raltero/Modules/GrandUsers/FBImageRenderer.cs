/*
 * Shows the current user's picture in a RawImage and hides the image object when there is none. It
 * refreshes once on Start and again whenever the injected user service reports a finished login or
 * upgrade. The handlers are attached in Init and removed in OnDestroy.
 */
using Frame.Authentication;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace Raltero.Modules.GrandUsers
{
    public class FBImageRenderer : MonoBehaviour
    {
        [SerializeField] private RawImage avatarImage;
        private IUserService _userService;

        [Inject]
        private void Init(IUserService userService)
        {
            _userService = userService;
            _userService.LoginFinished += UpdateUserPicture;
            _userService.UpgradeFinished += UpdateUserPicture;
        }

        private void OnDestroy()
        {
            _userService.LoginFinished -= UpdateUserPicture;
            _userService.UpgradeFinished -= UpdateUserPicture;
        }

        private void Start()
        {
            UpdateUserPicture();
        }

        private void UpdateUserPicture()
        {
            // The user is read from the service on every call rather than cached, so the picture
            // of whichever user is current after a login or upgrade is shown.
            var userModel = _userService.UserModel;
            if (userModel.User.Picture != null)
            {
                avatarImage.texture = userModel.User.Picture;
                avatarImage.gameObject.SetActive(true);
            }
            else
            {
                avatarImage.gameObject.SetActive(false);
            }
        }
    }
}
