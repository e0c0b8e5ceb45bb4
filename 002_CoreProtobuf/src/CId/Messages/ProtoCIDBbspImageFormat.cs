using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Format of the chart attached to a trading signal.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCIDBbspImageFormat
    {
        Image = 1,
        Pdf = 2,
    }
}
