/*
 * Account states for the protobuf-net contract; active is 0, so an unassigned value of this enum
 * reads as active.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCHCtidTraderAccountStatus
    {
        CTID_TRADER_ACCOUNT_STATUS_ACTIVE = 0,
        CTID_TRADER_ACCOUNT_STATUS_DELETED = 1,
        CTID_TRADER_ACCOUNT_STATUS_BLOCKED = 2,
    }
}
