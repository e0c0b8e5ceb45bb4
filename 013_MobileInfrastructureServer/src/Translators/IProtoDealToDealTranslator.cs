/*
 * Offers deal translation two ways: the inherited async Result-based path, or a synchronous one
 * given a symbol.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoDealToDealTranslator : IAsyncSymbolDependentTranslator<ProtoDeal, IDeal>
{
    IDeal Translate(ProtoDeal protoDeal, ISymbol symbol);
}
