/*
 * Groups the five string keys that identify the balance to post; each one is null until set.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.balance.Path
{
    [JsonSerialization]
    public class PostBalancePathObject
    {
        public PostBalancePathObject()
        {
        }
        public string idProvider {get; set;}
        public string appId {get; set;}
        public string entityType {get; set;}
        public string entityId {get; set;}
        public string balanceType {get; set;}
    }
}
