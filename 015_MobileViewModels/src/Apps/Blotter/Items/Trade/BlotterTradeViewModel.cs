/*
 * Drives the buy and sell buttons of a feed card. The constructor builds a size context for the
 * symbol in the quick-trade panel size group, a persistence service for it, and a size view model
 * and quotes that share it. It also creates a status source whose invalidation re-evaluates all
 * four commands. Each side has a single-tap and a double-tap command with the same can-execute
 * check, and the quick-trade mode read at tap time decides which of the two trades. A trade reads
 * the current symbol and size, asks for confirmation if the mode needs it, and sends a market
 * order.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

/// <summary>
/// Quick-trade controls inside a feed item: a market order of the chosen size for one symbol. The
/// quick-trade mode decides which tap trades: double tap in the double-tap mode, a single tap
/// otherwise (with a confirmation in the confirmation mode). The size is persisted per symbol.
/// </summary>
public sealed class BlotterTradeViewModel : ViewModel, IBlotterTradeViewModel
{
    /// <summary>
    /// Canceled in Dispose and checked after the confirmation await, so a card disposed while the
    /// dialog was open sends no order.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly ITapTradeConfirmationService _confirmationService;
    private readonly string _methodName;
    /// <summary>
    /// The TapTradeMode property also reads the mode, so a binding to that property resolves the
    /// service before any trade does.
    /// </summary>
    private readonly Lazy<IQuickTradeService> _quickTradeServiceLazy;
    private readonly ISizeContext _sizeContext;
    private readonly ISizePersistenceService _sizePersistenceService;
    private readonly ISymbolContext _symbolContext;
    private readonly ISymbolStatusValueSource _symbolStatusValueSource;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;

    public BlotterTradeViewModel(ISymbolContext symbolContext,
                                 TradeSide tradeSide,
                                 string methodName,
                                 ISizeContextFactory sizeContextFactory,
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
        _symbolContext = symbolContext;
        _methodName = methodName;
        _confirmationService = confirmationService;
        _tradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        _quickTradeServiceLazy = quickTradeServiceLazy;
        _cancellationToken = privateCancellationTokenFactory.Create();

        // TradeSide only describes the card. The four commands pass their own side, so a card
        // built for buys still has working sell commands.
        TradeSide = tradeSide;

        // One size context instance goes to the persistence service, the size view model and the
        // quotes, and TradeAsync reads its value, so they all work on the same size.
        _sizeContext = sizeContextFactory.Create(symbolContext.Value, DefaultOrderSizeGroup.QuickTradePanel);
        _sizePersistenceService = sizePersistenceServiceFactory.Create(_sizeContext, symbolContext);
        SizeViewModel = sizeViewModelFactory(_sizeContext, symbolContext);
        QuotesViewModel = symbolTradeQuotesViewModelFactory.Create(symbolContext, _sizeContext);

        _symbolStatusValueSource = symbolStatusValueSourceFactory(symbolContext);
        // This invalidation is the only trigger in this class that re-evaluates the commands. The
        // handler is removed in Dispose.
        _symbolStatusValueSource.Invalidated += RaiseCommandsCanExecuteChanged;

        BuySingleTapCommand = mobileRelayCommandFactory.Create(() => TradeOnSingleTap(TradeSide.Buy), () => CanTrade(TradeSide.Buy));
        BuyDoubleTapCommand = mobileRelayCommandFactory.Create(() => TradeOnDoubleTap(TradeSide.Buy), () => CanTrade(TradeSide.Buy));
        SellSingleTapCommand = mobileRelayCommandFactory.Create(() => TradeOnSingleTap(TradeSide.Sell), () => CanTrade(TradeSide.Sell));
        SellDoubleTapCommand = mobileRelayCommandFactory.Create(() => TradeOnDoubleTap(TradeSide.Sell), () => CanTrade(TradeSide.Sell));
    }

    public IMobileCommand BuySingleTapCommand { get; }

    public IMobileCommand BuyDoubleTapCommand { get; }

    public IMobileCommand SellSingleTapCommand { get; }

    public IMobileCommand SellDoubleTapCommand { get; }

    public ISizeViewModelWithDescription SizeViewModel { get; }

    public ISymbolTradeQuotesViewModel QuotesViewModel { get; }

    public TradeSide TradeSide { get; }

    /// <summary>
    /// Only the single tap with confirmation asks the user; the other quick-trade modes trade
    /// directly.
    /// </summary>
    public TapTradeMode TapTradeMode => QuickTradeMode == QuickTradeMode.SingleTapWithConfirmation
        ? TapTradeMode.WithConfirmation
        : TapTradeMode.Instantly;

    /// <summary>
    /// Read when needed, so the quick-trade service is resolved only on the first trade.
    /// </summary>
    private QuickTradeMode QuickTradeMode => _quickTradeServiceLazy.Value.Mode;

    /// <summary>
    /// A buy needs an open market with trading enabled (short trading may be off); a sell needs
    /// full trading.
    /// </summary>
    private bool CanTrade(TradeSide tradeSide)
    {
        // A null status value gives a null state, which matches neither allowed state, so both
        // sides stay disabled until a status arrives. For example, with short trading disabled and
        // the market open, buy is allowed and sell is not.
        var symbolState = _symbolStatusValueSource.Value?.SymbolState;
        return symbolState == SymbolState.TradingEnabledAndMarketOpen
               || (tradeSide == TradeSide.Buy && symbolState == SymbolState.ShortTradingDisabledAndMarketOpen);
    }

    private void TradeOnSingleTap(TradeSide tradeSide)
    {
        // A single tap trades in every mode except double tap, so in the double-tap mode a single
        // tap does nothing.
        if (QuickTradeMode != QuickTradeMode.DoubleTap)
        {
            TradeAsync(tradeSide);
        }
    }

    private void TradeOnDoubleTap(TradeSide tradeSide)
    {
        // The can-execute ignores the mode, so this command stays executable in the other modes
        // but only trades in the double-tap mode.
        if (QuickTradeMode == QuickTradeMode.DoubleTap)
        {
            TradeAsync(tradeSide);
        }
    }

    /// <summary>
    /// The size and the symbol are read at the tap, so the order uses what the user sees.
    /// </summary>
    private async void TradeAsync(TradeSide tradeSide)
    {
        // A missing symbol or size ends the trade silently, before any confirmation is shown.
        var symbol = _symbolContext.Value;
        var size = _sizeContext.Value;
        if (symbol is null || size is null)
            return;

        // TapTradeMode is read here, so a mode change made after the card was built still decides
        // whether the dialog appears.
        var confirmed = await _confirmationService.AskForConfirmationIfNeeded(TapTradeMode, tradeSide, size, symbol);
        // The commands do not await this method, so after the await this check is what stops an
        // order from a disposed card. A declined confirmation also ends here.
        if (!confirmed || _cancellationToken.IsCanceled)
            return;

        // Every order from this card carries the method name given to the constructor and
        // live-data VWAP calculation.
        var parameter = new MarketOrderParameter(_methodName, tradeSide, symbol, size, VwapCalculationMode.LiveData);
        _tradingCommandService.ExecuteCommandWithNotification(_tradeCommandFactory.CreateMarketOrderCommand(parameter));
    }

    private void RaiseCommandsCanExecuteChanged()
    {
        BuySingleTapCommand.RaiseCanExecuteChanged();
        BuyDoubleTapCommand.RaiseCanExecuteChanged();
        SellSingleTapCommand.RaiseCanExecuteChanged();
        SellDoubleTapCommand.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Cancel first, so a confirmation that is still pending cannot lead to an order once
        // teardown starts.
        _cancellationToken.Cancel();
        _symbolStatusValueSource.Invalidated -= RaiseCommandsCanExecuteChanged;
        _symbolStatusValueSource.Dispose();
        BuySingleTapCommand.Dispose();
        BuyDoubleTapCommand.Dispose();
        SellSingleTapCommand.Dispose();
        SellDoubleTapCommand.Dispose();
        SizeViewModel.Dispose();
        QuotesViewModel.Dispose();
        _sizePersistenceService.Dispose();
        base.Dispose();
    }
}
