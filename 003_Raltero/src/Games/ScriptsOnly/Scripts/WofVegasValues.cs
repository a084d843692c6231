/*
 * Names three feature kinds: double spin, multi pointer and prize envelopes.
 */
namespace Games.ScriptsOnly.Scripts
{
    public enum WofVegasValues
    {
        DOUBLE_SPIN,

        MULTI_POINTER,

        PRIZE_ENVELOPES
    }
}
