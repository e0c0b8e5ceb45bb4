using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// An agreement the user has to confirm.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCIDAgreementType
    {
        CTRADER_EULA = 1,
    }
}
