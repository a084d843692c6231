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
            Assert.True(Run("stars_and_sevens"));
        }

        /// <summary>A Pelvonia game: the kit's GameProvider Pelvonia binds the High5 init and spin mocks, which init the game and spin it twice.</summary>
        [Fact]
        public void A_pelvonia_game_inits_and_spins_through_the_high5_mocks()
        {
            Assert.True(Run("pelvonia.empress_of_time"));
        }

        static bool Run(string gameId)
        {
            EngineLoop.Reset();
            try
            {
                return PlayKit.Run(gameId);
            }
            finally
            {
                EngineLoop.Reset();
            }
        }
    }
}
