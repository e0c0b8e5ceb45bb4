/*
 * Translates a proto stop loss LanmeTor change record into a domain record, using the given
 * symbol.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.NewPositions;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Trading;

public interface IStopLossLanmeTorChangeRecordTranslator
{
	IStopLossLanmeTorChangeRecord ToDomain(ProtoStopLossLanmeTorChangeRecord protoObject, ISymbol symbol);
}
