namespace Core.Protobuf.Server.Extensions
{
    /// <summary>
    /// Reads optional trading server values: a field that was not sent becomes null.
    /// </summary>
    public static class ProtoValueExtensions
    {
        public static long? ToLongIfSpecified(this long value, bool isSpecified)
        {
            return isSpecified ? value : null;
        }
    }
}
