using System;
using Raltero.Modules.Gift;
using Raltero.Services.DeepLinks;
using Raltero.Tests.Lobby;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class GiftTests : IDisposable
    {
        readonly LobbyScene _scene = new LobbyScene();

        public void Dispose() => _scene.Dispose();

        [Fact]
        public void A_gift_is_claimed_once_crediting_its_reward_and_a_second_claim_fails_as_already_claimed()
        {
            var userId = _scene.LoginAsGuest();
            var gifts = _scene.Container.Resolve<IGiftService>();
            var before = _scene.Server.GetBalance(userId, "token");

            DeeplinkGiftDTO gift = null;
            gifts.Redeem("welcome_tokens", g => gift = g, (g, message) => throw new Exception(message));
            _scene.RunUntil(() => gift != null);
            Assert.Equal("token", gift.Type);
            Assert.Equal(before + gift.Amount, _scene.Server.GetBalance(userId, "token"));

            DeeplinkGiftDTO error = null;
            gifts.Redeem("welcome_tokens", g => throw new Exception("claimed twice"), (g, message) => error = g);
            _scene.RunUntil(() => error != null);
            Assert.Equal(SeamServerStub.SeamServer.GiftErrorCodes.AlreadyClaimed, error.ErrorCode);
            Assert.Equal(before + gift.Amount, _scene.Server.GetBalance(userId, "token"));
        }
    }
}
