/*
 * Read-only user data: full name, id and a HasFacebook flag.
 */
using Frame.Login;
using UnityEngine;

namespace Raltero.Services.UserService {
  public interface IUserModel {
    string FullName { get; }
    string Id { get;  }
    bool HasFacebook { get;  }
  }
}
