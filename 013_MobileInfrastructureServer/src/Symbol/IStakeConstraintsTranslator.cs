/*
 * Reads size constraints from a proto symbol.
 */
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IStakeConstraintsTranslator
{
	ISizeConstraints Translate(ProtoSymbol protoSymbol);
}
