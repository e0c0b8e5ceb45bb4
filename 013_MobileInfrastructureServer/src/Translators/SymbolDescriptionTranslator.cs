using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.SymbolDescription;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// The response carries the symbol id and its description text only, so the domain description has no logo; a response
/// without a description gives null.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolDescriptionTranslator))]
public class SymbolDescriptionTranslator : ISymbolDescriptionTranslator
{
    public ISymbolDescription ToDomain(ProtoGetSymbolDescriptionRes protoGetSymbolDescriptionRes)
    {
        var proto = protoGetSymbolDescriptionRes?.SymbolDescription;
        return proto == null ? null : new SymbolDescription.SymbolDescription(proto.SymbolId, null, proto.Description);
    }
}
