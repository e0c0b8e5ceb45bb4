using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The kind of an economic calendar entry.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCIDNewsType
    {
        RESERVED = 0,
        ECONOMIC_EVENT = 1,
        CB_ANNOUNCEMENT = 2,
        SUPPLY_DEMAND_INDICATORS = 3,
        PREVIEW = 4,
        REVIEW = 5,
        MINOR_INDICATORS = 6,
        PMI = 7,
        BANK_HOLIDAY = 8,
    }
}
