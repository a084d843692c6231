using UnityEngine;

namespace Raltero.Slots.RocknReel
{
    /// <summary>
    /// Hashed prize info received from the service
    /// </summary>
    public struct PrizeHashValue {
    
        
        /// <summary>
        /// Value of the prize in credits
        /// </summary>
        public long offer;
      
        /// <summary>
        /// Id of the prize twin. It could be either coins prize or freespins prize.
        /// </summary>
        public string id;

        /// <summary>
        /// Integrity hash of the prize. 
        /// Used to verify authentic prize in the claim request.
        /// </summary>
        public string hash;

        /// <summary>
        /// A prize counts only when it has an id, a hash and a positive offer; an offer of zero or
        /// below is rejected.
        /// </summary>
        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(hash) && offer > 0; }
        }
        
        /// <summary>
        /// Braces are doubled so string.Format writes them as literal braces around the fields.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{{ offer: {0}, id: {1}, hash: {2} }}", offer, id, hash);
        }
    }
}
