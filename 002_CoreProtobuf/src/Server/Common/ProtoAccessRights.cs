using ProtoBuf;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// What the trader may do on an account.
    /// </summary>
    [ProtoContract()]
    public enum ProtoAccessRights
    {
        FullAccess = 0,
        CloseOnly = 1,
        ReadOnly = 2,
        NoLogin = 3,
    }
}
