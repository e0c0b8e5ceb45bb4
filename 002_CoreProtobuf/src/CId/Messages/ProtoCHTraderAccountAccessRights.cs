using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Ch* names are the short forms used when a live account is requested; they share the values.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHTraderAccountAccessRights
    {
        FULL_ACCESS = 0,
        CLOSE_ONLY = 1,
        READ_ONLY = 2,
        NO_LOGIN = 3,
        ChFullAccess = FULL_ACCESS,
        ChCloseOnly = CLOSE_ONLY,
        ChReadOnly = READ_ONLY,
        ChNoLogin = NO_LOGIN,
    }
}
