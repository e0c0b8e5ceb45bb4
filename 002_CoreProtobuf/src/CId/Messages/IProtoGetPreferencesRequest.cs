namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A request for stored preferences, addressed by a key of type TKey (a name or an entry id).
    /// </summary>
    public interface IProtoGetPreferencesRequest<TKey>
    {
        TKey PreferencesKey { get; set; }
    }
}
