/*
 * Mock user service; reading CurrentSession throws NotImplementedException, so it suits only paths
 * that never ask for a session.
 */
using System.Runtime.CompilerServices;
using Seam.SDK.Core;
using Frame.Networking;

namespace Raltero.Services.NetworkServices.Mocks {
    public class NetworkUserServiceMock : INetworkUserService {
        public Frame.Authentication.INetworkSession CurrentSession {
            get {
                throw new System.NotImplementedException();
            }
        }
    }
}
