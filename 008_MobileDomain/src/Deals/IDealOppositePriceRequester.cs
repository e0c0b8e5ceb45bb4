/*
 * Asynchronously requests a price for a symbol, trade side and execution timestamp. The result is
 * a nullable decimal, so callers must handle null.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Deals
{
    public interface IDealOppositePriceRequester : IReadyStatusProvider
    {
        Task<decimal?> RequestPrice(ISymbol symbol, TradeSide tradeSide, DateTime executionTimestamp, IPublicCancellationToken cancellationToken);
    }
}
