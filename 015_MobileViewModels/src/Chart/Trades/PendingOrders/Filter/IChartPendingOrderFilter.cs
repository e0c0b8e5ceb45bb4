/*
 * Disposable predicate that decides which pending orders a chart shows; its Changed event tells
 * users to run the predicate again.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Chart.Context;
using System;
using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Filter
{
    public interface IChartPendingOrderFilter : IDisposable
    {
        bool MatchesTheFilter(IOrder order);
        event Action Changed;
    }
}
