/*
 * Exposes an in-app purchase receipt as one Base64-encoded string.
 */
namespace SwrveUnity.IAP
{
    public interface IapReceipt
    {
        string GetBase64EncodedReceipt();
    }
}
