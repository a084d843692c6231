using Start;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.Slots
{
    public class KitTests
    {
        /// <summary>
        /// The slots production kit's scene: stars_and_sevens under ContainerMockMonoInstaller in place of the app spins twice
        /// against the server stand-in, each balance of the kit's user the one before, less the bet, plus the win.
        /// </summary>
        [Fact]
        public void A_game_spins_under_the_kit_mock_container()
        {
            EngineLoop.Reset();
            try
            {
                Assert.True(PlayKit.Run("stars_and_sevens"));
            }
            finally
            {
                EngineLoop.Reset();
            }
        }
    }
}
