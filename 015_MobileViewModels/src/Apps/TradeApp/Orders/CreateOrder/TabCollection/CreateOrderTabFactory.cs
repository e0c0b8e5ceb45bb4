/*
 * Builds a tab view model for each order type from one CreateOrderContext by passing the context's
 * parts to that type's own factory. Every Create call hands over the same eleven values from the
 * context. The order differs from factory to factory, though, so each call must match its own
 * factory's parameter list.
 */
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Stop;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;

/// <summary>
/// Each tab factory is wrapped in Lazy, so it is resolved only when its tab is first created. The
/// collection builds either the market tab or the Elronex deal ticket, so the other factory is
/// never resolved.
/// </summary>
[Export(As = typeof(ICreateOrderTabFactory))]
public sealed class CreateOrderTabFactory : ICreateOrderTabFactory
{
    private readonly Lazy<IElronexNewDealTicketTabViewModelFactory> _elronexNewDealTicketTabViewModelFactoryLazy;
    private readonly Lazy<INewLimitPendingOrderTabViewModelFactory> _newLimitPendingOrderTabViewModelFactoryLazy;
    private readonly Lazy<INewMarketOrderTabViewModelFactory> _newMarketOrderTabViewModelFactoryLazy;
    private readonly Lazy<INewStopLimitPendingOrderTabViewModelFactory> _newStopLimitPendingOrderTabViewModelFactoryLazy;
    private readonly Lazy<INewStopPendingOrderTabViewModelFactory> _newStopPendingOrderTabViewModelFactoryLazy;

    public CreateOrderTabFactory(
        Lazy<INewMarketOrderTabViewModelFactory> newMarketOrderTabViewModelFactoryLazy,
        Lazy<INewLimitPendingOrderTabViewModelFactory> newLimitPendingOrderTabViewModelFactoryLazy,
        Lazy<INewStopPendingOrderTabViewModelFactory> newStopPendingOrderTabViewModelFactoryLazy,
        Lazy<INewStopLimitPendingOrderTabViewModelFactory> newStopLimitPendingOrderTabViewModelFactoryLazy,
        Lazy<IElronexNewDealTicketTabViewModelFactory> elronexNewDealTicketTabViewModelFactoryLazy)
    {
        // Storing the wrappers does not touch Value, so no factory is created while this object is
        // being built.
        _newMarketOrderTabViewModelFactoryLazy = newMarketOrderTabViewModelFactoryLazy;
        _newLimitPendingOrderTabViewModelFactoryLazy = newLimitPendingOrderTabViewModelFactoryLazy;
        _newStopPendingOrderTabViewModelFactoryLazy = newStopPendingOrderTabViewModelFactoryLazy;
        _newStopLimitPendingOrderTabViewModelFactoryLazy = newStopLimitPendingOrderTabViewModelFactoryLazy;
        _elronexNewDealTicketTabViewModelFactoryLazy = elronexNewDealTicketTabViewModelFactoryLazy;
    }

    /// <summary>
    /// Market order: after entry price come expiry, stop loss, LanmeTorContext and stop-limit
    /// range, then the signal-link flag, with the navigation context last.
    /// </summary>
    public INewMarketOrderTabViewModel CreateMarketTab(CreateOrderContext createOrderContext)
    {
        // Reading Value creates the wrapped factory on the first call and returns that same
        // instance afterwards, so one factory serves every tab of its kind made by this object.
        return _newMarketOrderTabViewModelFactoryLazy.Value.Create(
            createOrderContext.TradeSideContext,
            createOrderContext.SymbolContext,
            createOrderContext.SizeContext,
            createOrderContext.CommentContext,
            createOrderContext.EntryPriceContext,
            createOrderContext.OrderExpiryContext,
            createOrderContext.StopLossContext,
            createOrderContext.LanmeTorContext,
            createOrderContext.StopLimitRangeContext,
            createOrderContext.IsSignalLink,
            createOrderContext.AfterPlaceOrderNavigationActionContext);
    }

    /// <summary>
    /// Passes the same values as the market tab, but the navigation context comes before the
    /// stop-limit range and the signal-link flag, so copying the market call here would put
    /// arguments in the wrong places.
    /// </summary>
    public IElronexNewDealTicketTabViewModel CreateElronexDealTicketTab(CreateOrderContext createOrderContext)
    {
        return _elronexNewDealTicketTabViewModelFactoryLazy.Value.Create(
            createOrderContext.TradeSideContext,
            createOrderContext.SymbolContext,
            createOrderContext.SizeContext,
            createOrderContext.CommentContext,
            createOrderContext.EntryPriceContext,
            createOrderContext.OrderExpiryContext,
            createOrderContext.StopLossContext,
            createOrderContext.LanmeTorContext,
            createOrderContext.AfterPlaceOrderNavigationActionContext,
            createOrderContext.StopLimitRangeContext,
            createOrderContext.IsSignalLink);
    }

    /// <summary>
    /// Limit order: stop loss and LanmeTorContext come right after entry price and before expiry,
    /// unlike the market tab. The navigation context is last.
    /// </summary>
    public INewLimitPendingOrderTabViewModel CreateLimitTab(CreateOrderContext createOrderContext)
    {
        // Arguments are positional, so where two parameters share a type, a swap would still
        // compile. The order can only be checked against the factory's own signature.
        return _newLimitPendingOrderTabViewModelFactoryLazy.Value.Create(
            createOrderContext.TradeSideContext,
            createOrderContext.SymbolContext,
            createOrderContext.SizeContext,
            createOrderContext.CommentContext,
            createOrderContext.EntryPriceContext,
            createOrderContext.StopLossContext,
            createOrderContext.LanmeTorContext,
            createOrderContext.OrderExpiryContext,
            createOrderContext.StopLimitRangeContext,
            createOrderContext.IsSignalLink,
            createOrderContext.AfterPlaceOrderNavigationActionContext);
    }

    /// <summary>
    /// The stop order uses exactly the same argument order as the limit tab.
    /// </summary>
    public INewStopPendingOrderTabViewModel CreateStopTab(CreateOrderContext createOrderContext)
    {
        return _newStopPendingOrderTabViewModelFactoryLazy.Value.Create(
            createOrderContext.TradeSideContext,
            createOrderContext.SymbolContext,
            createOrderContext.SizeContext,
            createOrderContext.CommentContext,
            createOrderContext.EntryPriceContext,
            createOrderContext.StopLossContext,
            createOrderContext.LanmeTorContext,
            createOrderContext.OrderExpiryContext,
            createOrderContext.StopLimitRangeContext,
            createOrderContext.IsSignalLink,
            createOrderContext.AfterPlaceOrderNavigationActionContext);
    }

    /// <summary>
    /// The stop-limit order puts the stop-limit range right after entry price, then stop loss,
    /// LanmeTorContext and expiry, and ends with the flag and the navigation context.
    /// </summary>
    public INewStopLimitPendingOrderTabViewModel CreateStopLimitTab(CreateOrderContext createOrderContext)
    {
        // Every value is read from the one context passed in, so all tabs built from the same
        // context read the same context properties.
        return _newStopLimitPendingOrderTabViewModelFactoryLazy.Value.Create(
            createOrderContext.TradeSideContext,
            createOrderContext.SymbolContext,
            createOrderContext.SizeContext,
            createOrderContext.CommentContext,
            createOrderContext.EntryPriceContext,
            createOrderContext.StopLimitRangeContext,
            createOrderContext.StopLossContext,
            createOrderContext.LanmeTorContext,
            createOrderContext.OrderExpiryContext,
            createOrderContext.IsSignalLink,
            createOrderContext.AfterPlaceOrderNavigationActionContext);
    }
}
