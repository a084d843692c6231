/*
 * Exposes the current INetworkSession through a read-only property.
 */
using Frame.Authentication;

namespace Raltero.Services.NetworkServices {
  public interface INetworkUserService {
    INetworkSession CurrentSession { get; }
  }
}
