/*
 * Ready-status provider that resolves the dynamic leverage for a symbol model as a promise of a
 * leverage result.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols
{
    public interface IDynamicLeverageRepository : IReadyStatusProvider
    {
        IPromise<Domain.Symbols.Promises.DynamicLeveragePromiseResult> GetLeverageBySymbolModelAsync(
            ISymbol symbolModel);
    }
}
