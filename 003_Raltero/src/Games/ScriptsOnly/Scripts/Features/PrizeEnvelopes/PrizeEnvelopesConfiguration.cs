/*
 * Serialized prize multipliers; an envelope's image index is the position of its bet multiple
 * here.
 */
using System.Collections.Generic;

namespace Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes
{
    [System.Serializable]
    public class PrizeEnvelopesConfiguration
    {
        public List<int> pricesMultipliers = new List<int>();
    }
}
