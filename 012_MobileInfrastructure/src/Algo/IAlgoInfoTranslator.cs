/*
 * Converts a protobuf algo info message into the domain AlgoInfo.
 */
using Core.Protobuf.Social;
using Mobile.Domain.Algo;

namespace Mobile.Infrastructure.Algo;

public interface IAlgoInfoTranslator
{
    AlgoInfo Translate(ProtoSLAlgoInfo protoAlgoInfo);
}
