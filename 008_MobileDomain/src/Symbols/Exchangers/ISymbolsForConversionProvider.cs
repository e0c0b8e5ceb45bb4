/*
 * Fetches, as a promise, the symbols needed to convert between two assets. The provider reports
 * its readiness.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers
{
    public interface ISymbolsForConversionProvider : IReadyStatusProvider
    {
        IPromise<GetSymbolsForConversionResult> Get(IAsset from, IAsset to);
    }
}
