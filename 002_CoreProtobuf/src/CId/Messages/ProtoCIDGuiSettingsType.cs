/*
 * Wire values 1 to 3 name GUI settings kinds, and zero is unnamed.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDGuiSettingsType
    {
        MOBILE = 1,
        WEB = 2,
        DESKTOP = 3,
    }
}
