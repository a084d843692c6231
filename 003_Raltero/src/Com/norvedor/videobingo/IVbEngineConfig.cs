/*
 * Exposes engine config: the client config, a mini-game engine fetched by type, patterns, a
 * paytable list, paytables keyed by string, and bet options as longs.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
    public interface IVbEngineConfig
    {
        IVBClientConfig GetClientConfig();

        GameEngine GetMiniGameEngine<GameEngine>() where GameEngine : class;

        List<Pattern> GetPatterns();
        List<PayTableVO> GetPaytable();
        Dictionary<string, VBCommonPayTable> GetPaytables();
        List<long> GetBetOptions();
    }
}
