/*
 * Wraps an IUser behind a read-only User property.
 */
namespace Frame.Authentication {
	public interface IUserModel {
		IUser User { get; }
	}
}
