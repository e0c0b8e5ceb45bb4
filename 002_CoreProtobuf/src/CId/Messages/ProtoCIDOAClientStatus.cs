/*
 * Open API client states on the wire. Unassigned values are zero, which is SUBMITTED.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDOAClientStatus
    {
        OA_CLIENT_STATUS_SUBMITTED = 0,
        OA_CLIENT_STATUS_ACTIVE = 1,
        OA_CLIENT_STATUS_REJECTED = 2,
        OA_CLIENT_STATUS_BLOCKED = 3,
    }
}
