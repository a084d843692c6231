/*
 * Read-only view over the Frame user model: each property reads the current User object on access,
 * and FullName comes from its FbName field.
 */
namespace Raltero.Services.UserService {
    public class UserModel: IUserModel {
        private readonly Frame.Authentication.IUserModel _userModel;
        
        public UserModel(Frame.Authentication.IUserModel userModel) {
            _userModel = userModel;
        }

        public string Id => _userModel.User.Id;
        public string FullName => _userModel.User.FbName;
        public bool HasFacebook => _userModel.User.HasFacebook;
    }
}
