using Newtonsoft.Json;
using System;

namespace Frame.Legal
{
    /// <summary>
    /// Immutable pair of a user id and the kind of account it comes from. The id is not validated
    /// and may be null.
    /// </summary>
    public class LegalInfoVO
    {

        private string userId;
        private LegalUserIdType userIdType;

        /// <summary>
        /// Lowercase names matter if this is serialized as text.
        /// </summary>
        public enum LegalUserIdType {
            guest,
            facebook
        }

        public string UserId { get => userId; }
        public LegalUserIdType UserIdType { get => userIdType; }

        /**
        * @param userIdType Type of identifier given in the userId.
        * @param userId ID of the user.
        **/
        public LegalInfoVO(LegalUserIdType userIdType, string userId)
        {
            this.userId = userId;
            this.userIdType = userIdType;
        }
    }
}
