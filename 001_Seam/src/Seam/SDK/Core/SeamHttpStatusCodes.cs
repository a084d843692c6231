namespace Seam.SDK.Core
{
    /// <summary>
    /// HTTP status codes the clients compare SeamResponse.ResponseCode against.
    /// </summary>
    public static class SeamHttpStatusCodes
    {
        public const long Ok = 200;
    }
}
