/*
 * Answers ICompressedGamesModel with no data: both the descriptor and the active game's id come
 * back null.
 */
using Frame.Authentication;
using Frame.Orchestration;

namespace Raltero.Modules.Games.AssetHandling
{
	public class CompressedGamesModelMock : ICompressedGamesModel
	{
		public CompressedGameDescriptor GetDescriptorFromGame()
		{
			return null;
		}

		public string SpinServiceGameIdForActiveGame()
		{
			return null;
		}


	}
}
