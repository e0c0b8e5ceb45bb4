/*
 * Synchronously converts a protobuf position into a domain IPosition using a symbol supplied by
 * the caller.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoPositionToPositionTranslator
{
    IPosition Translate(ProtoPosition protoPosition, ISymbol symbol);
}
