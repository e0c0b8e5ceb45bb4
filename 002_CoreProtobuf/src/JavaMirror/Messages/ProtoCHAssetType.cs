using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Kind of the base asset of a symbol seen by the copy service.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHAssetType
    {
        Currency = 0,
        Metals = 1,
        Indices = 2,
        Commodity = 3,
        Stock = 4,
        Strategies = 5,
        Crypto = 6,
        Other = 7,
    }
}
