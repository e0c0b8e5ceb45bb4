/*
 * Subscribes in the constructor to the order repository's OrderCreated event and tracks one
 * accepted-order event per created order. No handler is ever removed, so the subscription lasts as
 * long as the repository.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Analytic.Monitors.Trading;

/// <summary>
/// Tracks each order that the server accepts for the current trading account.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradingAnalyticMonitor))]
public sealed class TradingAnalyticMonitor : ITradingAnalyticMonitor
{
    private readonly IAnalyticService _analyticService;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    public TradingAnalyticMonitor(IOrderRepository orderRepository, ICurrentTraderAccountProvider currentTraderAccountProvider, IAnalyticService analyticService)
    {
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _analyticService = analyticService;
        orderRepository.OrderCreated += OnOrderCreated;
    }

    private void OnOrderCreated(IOrder order)
    {
        // The source field is always the text OrderCreated, and the stop loss and LanmeTor go in
        // only as whether each has a value; the order type is sent as its enum name.
        _analyticService.Track(new OrderAcceptedAnalyticEvent(
            order.SymbolName,
            order.SubmittedSize.Volume,
            order.OrderType.ToString(),
            nameof(IOrderRepository.OrderCreated),
            _currentTraderAccountProvider.CurrentOrLastTraderAccount,
            order.TradeSide,
            order.IsClosingOrder,
            order.StopLoss.HasValue,
            order.LanmeTor.HasValue));
    }
}
