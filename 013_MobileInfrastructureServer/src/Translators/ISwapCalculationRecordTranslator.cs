/*
 * Converts a ProtoSwapCalculationRecord protobuf object into a domain swap calculation record.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.NewPositions;

namespace Mobile.Infrastructure.Server.Translators;

public interface ISwapCalculationRecordTranslator
{
    ISwapCalculationRecord ToDomain(ProtoSwapCalculationRecord protoObject);
}
