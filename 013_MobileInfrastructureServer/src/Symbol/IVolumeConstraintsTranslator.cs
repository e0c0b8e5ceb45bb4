/*
 * Reads volume constraints from a proto symbol.
 */
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IVolumeConstraintsTranslator
{
	VolumeConstraints Translate(ProtoSymbol protoSymbol);
}
