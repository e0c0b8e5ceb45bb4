/*
 * Three privacy levels; NO_LIMITS is zero, the enum's default value.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMPrivacySettings
    {
        NO_LIMITS = 0,
        HIDE_FROM_SEARCH = 1,
        INVITE_ONLY = 2,
    }
}
