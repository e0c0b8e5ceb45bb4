/*
 * Protobuf contract enum with three members numbered one to three.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDAutochartistType
    {
        TechnicalAnalysis = 1,
        FibonacciRetracements = 2,
        TagesChartanalyse = 3,
    }
}
