/*
 * Reads the swap settings of a proto symbol into a SymbolSwap.
 */
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbol;

public interface ISymbolSwapTranslator
{
	SymbolSwap Translate(ProtoSymbol protoSymbol);
}
