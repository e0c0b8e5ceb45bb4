namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The answer to an IProtoGetPreferencesRequest; Value is what was stored.
    /// </summary>
    public interface IProtoGetPreferencesResponse<out TValue>
    {
        TValue Value { get; }
    }
}
