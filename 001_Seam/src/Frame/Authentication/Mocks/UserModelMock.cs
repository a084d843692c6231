/*
 * Holds the current IUser in a settable property with no logic.
 */
namespace Frame.Authentication.Mocks
{
    public class UserModelMock : IUserModel
    {
        public IUser User { get; set; }
    }
}
