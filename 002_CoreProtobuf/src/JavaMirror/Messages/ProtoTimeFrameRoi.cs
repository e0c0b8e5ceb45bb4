using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Period over which a return on investment is measured.
    /// </summary>
    [ProtoContract()]
    public enum ProtoTimeFrameRoi
    {
        All = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        ThreeMonths = 4,
        SixMonths = 5,
        Year = 6,
    }
}
