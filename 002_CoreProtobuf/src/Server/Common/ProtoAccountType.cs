using ProtoBuf;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// How positions of an account net against each other. HEDGED is the older name of GROSS and
    /// has the same value.
    /// </summary>
    [ProtoContract()]
    public enum ProtoAccountType
    {
        GROSS = 0,
        HEDGED = GROSS,
        NET = 1,
        LIMITED_RISK = 2,
    }
}
