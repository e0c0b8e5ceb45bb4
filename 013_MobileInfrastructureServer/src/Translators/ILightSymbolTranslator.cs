/*
 * Produces ILightSymbol values either asynchronously from a protobuf light symbol or synchronously
 * from a full ISymbol, and reports readiness through IReadyStatusProvider.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

public interface ILightSymbolTranslator : IReadyStatusProvider
{
    Task<ILightSymbol> Translate(ProtoLightSymbol protoLightSymbol, IPublicCancellationToken cancellationToken);
    ILightSymbol Translate(ISymbol symbol);
}
