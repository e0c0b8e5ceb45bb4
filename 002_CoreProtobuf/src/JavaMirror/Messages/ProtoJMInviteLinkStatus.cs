/*
 * Two wire values for an invite link's state; the value 0 matches neither member.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMInviteLinkStatus
    {
        INVITE_LINK_ACTIVE = 1,
        INVITE_LINK_DISABLED = 2,
    }
}
