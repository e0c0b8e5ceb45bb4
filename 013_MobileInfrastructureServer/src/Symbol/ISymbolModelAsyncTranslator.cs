/*
 * Translates a proto symbol into a symbol model asynchronously, returning a promise and accepting
 * a cancellation token.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;
using System.Threading;

namespace Mobile.Infrastructure.Server.Symbol
{
    public interface ISymbolModelAsyncTranslator
    {
        IPromise<SymbolModelPromiseResult> TranslateAsync(ProtoSymbol protoSymbol, CancellationToken cancellationToken);
    }
}
