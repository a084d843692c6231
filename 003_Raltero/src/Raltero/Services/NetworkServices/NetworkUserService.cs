/*
 * Exposes the injected authentication service's current session, reading it anew on every access
 * instead of keeping its own reference.
 */
using Frame.Authentication;

namespace Raltero.Services.NetworkServices {
    public class NetworkUserService : INetworkUserService {

        private IAuthenticationService _authenticationService;

        public NetworkUserService(IAuthenticationService authenticationService) {
            _authenticationService = authenticationService;
        }
        
        public INetworkSession CurrentSession {
            get { return _authenticationService.CurrentSession; }
        }
        
    }
}
