/*
 * Protobuf enum with three values; ONLY_STRATEGIES is 0, so it is the type's default.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMStrategyType
    {
        ONLY_STRATEGIES = 0,
        ONLY_PORTFOLIOS = 1,
        ALL_STRATEGY_TYPES = 2,
    }
}
