/*
 * Carries one token balance value and formats it as a brace-wrapped string.
 */
namespace Raltero.Slots.RocknReel.Tasks
{
    public struct ClaimResponse
    {
        public long tokenBalance;
        
        public override string ToString()
        {
            return string.Format("{{ tokenBalance: {0} }}", tokenBalance);
        }
    }
}
