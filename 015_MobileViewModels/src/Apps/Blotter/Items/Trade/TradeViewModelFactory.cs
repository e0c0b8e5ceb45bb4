/*
 * Factory for BlotterTradeViewModel. It receives size, status, quote, command, confirmation,
 * trading and cancellation services once. It then passes all of them, together with the per-call
 * symbol context, trade side and method name, into each new view model. The injected delegates and
 * factories are not invoked here; they are only handed on. Every Create call returns a new
 * instance, and all instances share the same injected services.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Trading;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

[Export(InstanceKind.Auto, typeof(ITradeViewModelFactory))]
public class TradeViewModelFactory : ITradeViewModelFactory
{
    private readonly ITapTradeConfirmationService _confirmationService;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    /// <summary>
    /// Stored and passed on as a Lazy; this factory never reads its Value, so it never triggers the
    /// quick trade service's creation itself.
    /// </summary>
    private readonly Lazy<IQuickTradeService> _quickTradeServiceLazy;
    private readonly ISizeContextFactory _sizeContextFactory;
    private readonly ISizePersistenceServiceFactory _sizePersistenceServiceFactory;
    /// <summary>
    /// A delegate that builds a size view model from a size context and a symbol context; it is
    /// forwarded and not called here.
    /// </summary>
    private readonly Func<ISizeContext, ISymbolContext, ISizeViewModelWithDescription> _sizeViewModelFactory;
    /// <summary>
    /// Forwarded so each trade view model can build its own status source for its symbol.
    /// </summary>
    private readonly Func<ISymbolContext, ISymbolStatusValueSource> _symbolStatusValueSourceFactory;
    private readonly ISymbolTradeQuotesViewModelFactory _symbolTradeQuotesViewModelFactory;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;

    public TradeViewModelFactory(ISizeContextFactory sizeContextFactory,
                                 Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
                                 ISymbolTradeQuotesViewModelFactory symbolTradeQuotesViewModelFactory,
                                 IMobileRelayCommandFactory mobileRelayCommandFactory,
                                 ISizePersistenceServiceFactory sizePersistenceServiceFactory,
                                 Func<ISizeContext, ISymbolContext, ISizeViewModelWithDescription> sizeViewModelFactory,
                                 ITapTradeConfirmationService confirmationService,
                                 ITradeCommandFactory tradeCommandFactory,
                                 ITradingCommandService tradingCommandService,
                                 IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                 Lazy<IQuickTradeService> quickTradeServiceLazy)
    {
        _sizeContextFactory = sizeContextFactory;
        _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;
        _symbolTradeQuotesViewModelFactory = symbolTradeQuotesViewModelFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _sizePersistenceServiceFactory = sizePersistenceServiceFactory;
        _sizeViewModelFactory = sizeViewModelFactory;
        _confirmationService = confirmationService;
        _tradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        _quickTradeServiceLazy = quickTradeServiceLazy;
    }

    /// <summary>
    /// methodName and tradeSide are passed through unchanged. Each call builds a new view model
    /// over the same shared services, so any per-instance state lives in the created object, not in
    /// this factory.
    /// </summary>
    public IBlotterTradeViewModel Create(ISymbolContext symbolContext, TradeSide tradeSide, string methodName) =>
        new BlotterTradeViewModel(symbolContext,
                                  tradeSide,
                                  methodName,
                                  _sizeContextFactory,
                                  _symbolStatusValueSourceFactory,
                                  _symbolTradeQuotesViewModelFactory,
                                  _mobileRelayCommandFactory,
                                  _sizePersistenceServiceFactory,
                                  _sizeViewModelFactory,
                                  _confirmationService,
                                  _tradeCommandFactory,
                                  _tradingCommandService,
                                  _privateCancellationTokenFactory,
                                  _quickTradeServiceLazy);
}
