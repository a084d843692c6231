/*
 * Holds the one IUser handed in at construction, which callers share and mutate but cannot
 * replace.
 */
namespace Frame.Authentication
{
    public class UserModel : IUserModel
    {
        public IUser User { get; }

        public UserModel(IUser user)
        {
            this.User = user;
        }
    }
}
