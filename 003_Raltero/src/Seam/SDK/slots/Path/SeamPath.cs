/*
 * Path-parameter holders, one per slots endpoint whose URL has a {gameId} segment. Each carries
 * only gameId, which the client substitutes into its URL template. When gameId is null, the client
 * logs an error and returns without sending a request or invoking the callback.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Path
{
    [JsonSerialization]
    public class ClaimPathObject
    {
        public ClaimPathObject()
        {
        }

        public string gameId { get; set; }
    }
    
    [JsonSerialization]
    public class FreeSpinPathObject
    {
        public FreeSpinPathObject()
        {
        }

        public string gameId { get; set; }
    }
    
    [JsonSerialization]
    public class InitGamePathObject
    {
        public InitGamePathObject()
        {
        }

        public string gameId { get; set; }
    }
    
    [JsonSerialization]
    public class InitPathObject
    {
        public InitPathObject()
        {
        }

        public string gameId { get; set; }
    }
    
    [JsonSerialization]
    public class SpinPathObject
    {
        public SpinPathObject()
        {
        }

        public string gameId { get; set; }
    }
}
