/*
 * Translates proto futures settings into a futures settings base object.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Symbol;

public interface ISymbolFuturesTranslator
{
	SymbolFuturesSettingsBase Translate(ProtoFuturesSettings protoFuturesSettings);
}
