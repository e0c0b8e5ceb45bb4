/*
 * Converts a symbol description response message into the domain ISymbolDescription type.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.SymbolDescription;

namespace Mobile.Infrastructure.Server.Translators;

public interface ISymbolDescriptionTranslator
{
    ISymbolDescription ToDomain(ProtoGetSymbolDescriptionRes protoGetSymbolDescriptionRes);
}
