using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Kind of object kept in the hub cloud storage of a cTID.
    /// </summary>
    [ProtoContract()]
    public enum ProtoHubCloudObjectType
    {
        Watchlist = 1,
        /// <summary>
        /// The order in which the watchlists of one broker are shown.
        /// </summary>
        ProtoHubCloudOrder = 2,
    }
}
