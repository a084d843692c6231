/*
 * Result of the game-state delete; the client parses no body, so only its response tells success.
 */
using Seam.SDK.Core;

namespace Seam.SDK.videobingo.Result
{
    public class DeleteGameStateHandlerResult : SeamBaseResult
    {
        public DeleteGameStateHandlerResult()
        {
        }
    }
}
