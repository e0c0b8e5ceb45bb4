/*
 * Maps the protobuf algo record to the domain AlgoInfo, taking the title, id and type from the
 * nested AlgoInfo.
 */
using Core.Container;
using Core.Protobuf.Social;
using Mobile.Domain.Algo;

namespace Mobile.Infrastructure.Algo;

[Export(InstanceKind.Singleton, typeof(IAlgoInfoTranslator))]
public class AlgoInfoTranslator : IAlgoInfoTranslator
{
    public AlgoInfo Translate(ProtoSLAlgoInfo protoAlgoInfo)
    {
        string algoTitle = protoAlgoInfo.AlgoInfo.LocalTitle;
        long algoId = protoAlgoInfo.AlgoInfo.AlgorithmId;
        // Any type not listed, including values added to the protocol later, becomes Unspecified.
        AlgoType algoType = protoAlgoInfo.AlgoInfo.Type switch
        {
            ProtoSLAlgoType.AlgoTypeCfd => AlgoType.Cfd,
            ProtoSLAlgoType.AlgoTypeAdviser => AlgoType.Adviser,
            ProtoSLAlgoType.AlgoTypeIndividual => AlgoType.Individual,
            ProtoSLAlgoType.AlgoTypeBot => AlgoType.Bot,
            _ => AlgoType.Unspecified,
        };
        return new AlgoInfo(algoTitle, algoId, algoType);
    }
}
