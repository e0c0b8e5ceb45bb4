namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A request that stores one preference value under a name.
    /// </summary>
    public interface IProtoStorePreferenceRequest
    {
        string Name { get; set; }

        string Value { get; set; }
    }
}
