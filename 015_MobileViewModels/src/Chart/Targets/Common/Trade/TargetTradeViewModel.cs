/*
 * Trades a signal with one tap. The constructor builds the size, side context, protections and
 * symbol-status pieces. Four commands feed Trade with a side and a tap mode, and all four are
 * gated by CanTrade. The side context starts from the provider's side and follows it on every
 * Changed event, which also refreshes IsRising and the commands' enabled state. Quotes are created
 * lazily by Activate and are then rebuilt on each symbol change. Dispose cancels the private token
 * first, so a confirmation still pending cannot lead to a trade afterwards.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.Common.Trade.Protections;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade;

/// <summary>
/// Trading on a signal: a market order of the chosen size on the signal's side through the target trading service,
/// with the signal's stop loss and take profit while they are checked (in pips from the price of the side, then set at
/// the signal's prices once the position is there). A single tap trades in the given tap mode
/// (with a confirmation when asked for), a double tap at once. Made by ITargetTradeViewModelFactory.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ITargetTradeViewModel))]
public sealed class TargetTradeViewModel : ViewModel, ITargetTradeViewModel
{
    private readonly ISymbolContext _symbolContext;
    private readonly ITargetTradingDataProvider _targetTradingDataProvider;
    private readonly string _analyticSource;
    private readonly ISizeContext _sizeContext;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly TargetProtectionsViewModel _protectionsViewModel;
    private readonly ISymbolStatusValueSource _symbolStatusValueSource;
    private readonly IThreadSafeSymbolQuotesViewModelFactory _quotesViewModelFactory;
    private readonly ITapTradeConfirmationService _confirmationService;
    private readonly ITargetTradingService _targetTradingService;
    /// <summary>
    /// Trade checks this after the awaited confirmation, so cancelling it in Dispose stops a tap
    /// that is still waiting from sending an order.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    /// <summary>
    /// Stays null until Activate runs with a known symbol; OnSymbolChanged only replaces it once it
    /// exists.
    /// </summary>
    private IMobileSymbolQuotesViewModel _quotesViewModel;

    public TargetTradeViewModel(ISymbolContext symbolContext,
        ITargetTradingDataProvider targetTradingDataProvider,
        ICloseScreenService? closeScreenService,
        TapTradeMode tapTradeMode,
        string analyticSource,
        ISizeContextFactory sizeContextFactory,
        Func<ISizeContext, ISymbolContext, ISizeViewModelWithDescription> sizeViewModelFactory,
        IContextFactory contextFactory,
        Func<ISymbolContext, IContext<TradeSide>, ITargetTradingDataProvider, TargetProtectionsViewModel> protectionsViewModelFactory,
        Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
        IThreadSafeSymbolQuotesViewModelFactory quotesViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        ITapTradeConfirmationService confirmationService,
        ITargetTradingService targetTradingService,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _symbolContext = symbolContext;
        _targetTradingDataProvider = targetTradingDataProvider;
        _analyticSource = analyticSource;
        _quotesViewModelFactory = quotesViewModelFactory;
        _confirmationService = confirmationService;
        _targetTradingService = targetTradingService;
        _cancellationToken = privateCancellationTokenFactory.Create();
        TapTradeMode = tapTradeMode;

        // The size context is built once, for the symbol at construction time and the
        // TradingCentral default size group.
        _sizeContext = sizeContextFactory.Create(symbolContext.Value, DefaultOrderSizeGroup.TradingCentral);
        SizeViewModel = sizeViewModelFactory(_sizeContext, symbolContext);
        // A provider with no side yet gives a Buy context. For example, TradeSide null yields Buy
        // until OnTargetChanged reads a real side.
        _tradeSideContext = contextFactory.CreateTradeSideContext(targetTradingDataProvider.TradeSide ?? TradeSide.Buy);
        _protectionsViewModel = protectionsViewModelFactory(symbolContext, _tradeSideContext, targetTradingDataProvider);
        _symbolStatusValueSource = symbolStatusValueSourceFactory(symbolContext);
        // A change in market state re-runs CanTrade for all four commands.
        _symbolStatusValueSource.Invalidated += RaiseCommandsCanExecuteChanged;

        // Single taps use the mode given at construction. Double taps always pass Instantly, so
        // even a WithConfirmation view model asks the confirmation service with Instantly on a
        // double tap.
        SellSingleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Sell, TapTradeMode), () => CanTrade(TradeSide.Sell));
        SellDoubleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Sell, TapTradeMode.Instantly), () => CanTrade(TradeSide.Sell));
        BuySingleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Buy, TapTradeMode), () => CanTrade(TradeSide.Buy));
        BuyDoubleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Buy, TapTradeMode.Instantly), () => CanTrade(TradeSide.Buy));

        _targetTradingDataProvider.Changed += OnTargetChanged;
        _symbolContext.ValueChanged += OnSymbolChanged;
    }

    public ISizeViewModelWithDescription SizeViewModel { get; }

    public ITargetProtectionsViewModel ProtectionsViewModel => _protectionsViewModel;

    public IMobileSymbolQuotesViewModel QuotesViewModel
    {
        get => _quotesViewModel;
        private set => SetProperty(ref _quotesViewModel, value);
    }

    public IMobileCommand BuySingleTapCommand { get; }

    public IMobileCommand BuyDoubleTapCommand { get; }

    public IMobileCommand SellSingleTapCommand { get; }

    public IMobileCommand SellDoubleTapCommand { get; }

    public bool? IsRising => _targetTradingDataProvider.IsRising;

    public TapTradeMode TapTradeMode { get; }

    public void Activate()
    {
        // Without a symbol nothing is created. A repeated call keeps the existing quotes because
        // of ??=.
        if (_symbolContext.Value is { } symbol)
        {
            QuotesViewModel ??= _quotesViewModelFactory.Create(symbol);
        }
    }

    /// <summary>
    /// Once activated, the quotes follow the chart's symbol.
    /// </summary>
    private void OnSymbolChanged()
    {
        if (QuotesViewModel is not { } quotesViewModel)
        {
            return;
        }

        // The new quotes are set before the old ones are disposed, so the property never points at
        // a disposed instance. A null symbol leaves the property null, and from then on symbol
        // changes return early until Activate runs again.
        QuotesViewModel = _symbolContext.Value is { } symbol ? _quotesViewModelFactory.Create(symbol) : null;
        quotesViewModel.Dispose();
    }

    private void OnTargetChanged()
    {
        // A null side keeps the last side rather than going back to Buy.
        if (_targetTradingDataProvider.TradeSide is { } tradeSide)
        {
            _tradeSideContext.Value = tradeSide;
        }

        RaisePropertyChanged(nameof(IsRising));
        RaiseCommandsCanExecuteChanged();
    }

    /// <summary>
    /// Only the side the signal points to trades, while the symbol's market is open for it.
    /// </summary>
    private bool CanTrade(TradeSide tradeSide)
    {
        // Example: with the signal on Buy and the state ShortTradingDisabledAndMarketOpen, the Buy
        // commands are enabled and the Sell commands are not. With no status value yet the state
        // is null, so both sides are disabled.
        var symbolState = _symbolStatusValueSource.Value?.SymbolState;
        return _targetTradingDataProvider.TradeSide == tradeSide
               && (symbolState == SymbolState.TradingEnabledAndMarketOpen
                   || (tradeSide == TradeSide.Buy && symbolState == SymbolState.ShortTradingDisabledAndMarketOpen));
    }

    private async void Trade(TradeSide tradeSide, TapTradeMode tapTradeMode)
    {
        // Symbol and size are read before the await, so the order uses the values from the moment
        // of the tap.
        var symbol = _symbolContext.Value;
        var size = _sizeContext.Value;
        if (symbol is null || size is null)
        {
            return;
        }

        var confirmed = await _confirmationService.AskForConfirmationIfNeeded(tapTradeMode, tradeSide, size, symbol);
        // A refusal, or a Dispose while the dialog is open, ends the tap with no order.
        if (!confirmed || _cancellationToken.IsCanceled)
        {
            return;
        }

        // Protections are read after confirmation, so edits made during the dialog count. An
        // unchecked stop loss or LanmeTor is sent as null, while the guaranteed flag is sent as it
        // stands.
        var protections = _protectionsViewModel;
        await _targetTradingService.TradeAsync(tradeSide, symbol, size,
            protections.IsStopLossChecked ? protections.StopLossPrice : null,
            protections.IsLanmeTorChecked ? protections.LanmeTorPrice : null,
            protections.IsGuaranteedStopLossChecked, _analyticSource);
    }

    private void RaiseCommandsCanExecuteChanged()
    {
        SellSingleTapCommand.RaiseCanExecuteChanged();
        SellDoubleTapCommand.RaiseCanExecuteChanged();
        BuySingleTapCommand.RaiseCanExecuteChanged();
        BuyDoubleTapCommand.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Cancelling comes first so that an in-flight Trade sees it after its await.
        _cancellationToken.Cancel();
        _targetTradingDataProvider.Changed -= OnTargetChanged;
        _symbolContext.ValueChanged -= OnSymbolChanged;
        _symbolStatusValueSource.Invalidated -= RaiseCommandsCanExecuteChanged;
        // The status source, the commands, the protections, the size view model and the quotes
        // were created here and are released here. The symbol context and the data provider are
        // only unsubscribed from.
        _symbolStatusValueSource.Dispose();
        SellSingleTapCommand.Dispose();
        SellDoubleTapCommand.Dispose();
        BuySingleTapCommand.Dispose();
        BuyDoubleTapCommand.Dispose();
        _protectionsViewModel.Dispose();
        SizeViewModel.Dispose();
        QuotesViewModel?.Dispose();
        base.Dispose();
    }
}
