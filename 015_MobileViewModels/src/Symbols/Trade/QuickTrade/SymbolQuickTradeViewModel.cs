/*
 * Turns taps on four sell and buy commands into market or market range orders. The quick-trade
 * service's mode is read in two places. The calculated TapTradeMode, refreshed on ModeChanged,
 * tells the confirmation service whether to ask. Trade also reads the mode and drops taps whose
 * kind does not match it. The symbol status source gates the commands by side and re-raises their
 * can-execute on every change. Activate and Deactivate create and release the quotes view model,
 * and Dispose cancels pending trades, unsubscribes and releases everything this instance created.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Symbols.Trade.QuickTrade
{
    /// <summary>
    /// A market order of the size context's size (which the size control edits) per tap, with the
    /// quick-trade settings' stop loss, take profit and market range. The quick-trade mode decides
    /// which tap trades: a double tap in the double-tap mode, a single tap otherwise (after a
    /// confirmation in the confirmation mode). ISymbolQuickTradeViewModelFactory creates one per call.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(ISymbolQuickTradeViewModel))]
    public sealed class SymbolQuickTradeViewModel : ViewModel, ISymbolQuickTradeViewModel
    {
        /// <summary>
        /// Canceled in Dispose. Trade checks it after the confirmation await, so a tap confirmed
        /// after disposal sends nothing.
        /// </summary>
        private readonly IPrivateCancellationToken _cancellationToken;
        private readonly ITapTradeConfirmationService _confirmationService;
        private readonly string _methodName;
        private readonly IQuickTradeService _quickTradeService;
        private readonly IQuickTradeSettingsService _quickTradeSettingsService;
        private readonly ISizeContext _sizeContext;
        private readonly ISymbolContext _symbolContext;
        private readonly ISymbolStatusValueSource _symbolStatusValueSource;
        private readonly ISymbolTradeQuotesViewModelFactory _symbolTradeQuotesViewModelFactory;
        /// <summary>
        /// Recomputed only when the quick-trade service raises ModeChanged. It maps the service
        /// mode to what the confirmation service needs.
        /// </summary>
        private readonly ICalculatedField<TapTradeMode> _tapTradeMode;
        private readonly ITradeCommandFactory _tradeCommandFactory;
        private readonly ITradingCommandService _tradingCommandService;
        /// <summary>
        /// Null until Activate, and null again after Deactivate.
        /// </summary>
        private ISymbolTradeQuotesViewModel _quotesViewModel;

        public SymbolQuickTradeViewModel(ISymbolContext symbolContext,
                                         ISizeContext sizeContext,
                                         string methodName,
                                         Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
                                         ISymbolTradeQuotesViewModelFactory symbolTradeQuotesViewModelFactory,
                                         IMobileRelayCommandFactory mobileRelayCommandFactory,
                                         ITapTradeConfirmationService confirmationService,
                                         ITradeCommandFactory tradeCommandFactory,
                                         ITradingCommandService tradingCommandService,
                                         IQuickTradeService quickTradeService,
                                         IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                         IQuickTradeSettingsService quickTradeSettingsService,
                                         Func<ISizeContext, ISymbolContext, ISizeViewModelWithDescription> sizeViewModelFactory)
        {
            _symbolContext = symbolContext;
            _sizeContext = sizeContext;
            _methodName = methodName;
            _symbolTradeQuotesViewModelFactory = symbolTradeQuotesViewModelFactory;
            _confirmationService = confirmationService;
            _tradeCommandFactory = tradeCommandFactory;
            _tradingCommandService = tradingCommandService;
            _quickTradeService = quickTradeService;
            _quickTradeSettingsService = quickTradeSettingsService;
            SizeViewModel = sizeViewModelFactory(sizeContext, symbolContext);
            _cancellationToken = privateCancellationTokenFactory.Create();

            // Example: mode SingleTapWithConfirmation gives WithConfirmation, while DoubleTap or
            // any other mode gives Instantly, so no confirmation is asked.
            _tapTradeMode = CalculatedFields.CreateCalculatedField(this, nameof(TapTradeMode),
                () => _quickTradeService.Mode == QuickTradeMode.SingleTapWithConfirmation
                    ? TapTradeMode.WithConfirmation
                    : TapTradeMode.Instantly);
            _quickTradeService.ModeChanged += OnModeChanged;

            _symbolStatusValueSource = symbolStatusValueSourceFactory(symbolContext);
            // Any status change re-evaluates all four commands, since can-execute depends only on
            // the symbol state and the side.
            _symbolStatusValueSource.Invalidated += RaiseCommandsCanExecuteChanged;

            // The single and double tap commands of a side share one can-execute. Whether a tap
            // trades is decided in Trade by the current mode, so the commands need no refresh when
            // the mode changes.
            SellSingleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Sell, false), () => CanTrade(TradeSide.Sell));
            SellDoubleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Sell, true), () => CanTrade(TradeSide.Sell));
            BuySingleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Buy, false), () => CanTrade(TradeSide.Buy));
            BuyDoubleTapCommand = mobileRelayCommandFactory.Create(() => Trade(TradeSide.Buy, true), () => CanTrade(TradeSide.Buy));
        }

        public ISymbolTradeQuotesViewModel QuotesViewModel
        {
            get => _quotesViewModel;
            private set => SetProperty(ref _quotesViewModel, value);
        }

        public ISizeViewModelWithDescription SizeViewModel { get; }

        public IMobileCommand SellSingleTapCommand { get; }

        public IMobileCommand SellDoubleTapCommand { get; }

        public IMobileCommand BuySingleTapCommand { get; }

        public IMobileCommand BuyDoubleTapCommand { get; }

        public TapTradeMode TapTradeMode => _tapTradeMode.Value;

        public void Activate()
        {
            // The ??= keeps one quotes view model across repeated Activate calls.
            QuotesViewModel ??= _symbolTradeQuotesViewModelFactory.Create(_symbolContext, _sizeContext);
        }

        public void Deactivate()
        {
            // Cleared before disposal so bindings see null instead of a disposed view model.
            // Calling it when the value is already null does nothing.
            var quotesViewModel = QuotesViewModel;
            QuotesViewModel = null;
            quotesViewModel?.Dispose();
        }

        /// <summary>
        /// A buy needs an open market with trading enabled (short trading may be off); a sell needs
        /// full trading.
        /// </summary>
        private bool CanTrade(TradeSide tradeSide)
        {
            // A missing status value gives a null state, which matches neither case, so both sides
            // are disabled. Example: ShortTradingDisabledAndMarketOpen enables buy but not sell.
            var symbolState = _symbolStatusValueSource.Value?.SymbolState;
            return symbolState == SymbolState.TradingEnabledAndMarketOpen
                   || (tradeSide == TradeSide.Buy && symbolState == SymbolState.ShortTradingDisabledAndMarketOpen);
        }

        /// <summary>
        /// The tap trades only when its kind matches the mode. The size and the symbol are read at
        /// the tap, so the order uses what the user sees.
        /// </summary>
        private async void Trade(TradeSide tradeSide, bool isDoubleTap)
        {
            // Example: in DoubleTap mode a single tap compares false with true and returns, and in
            // either single-tap mode a double tap returns. Each tap kind therefore trades only in
            // its matching modes.
            if (isDoubleTap != (_quickTradeService.Mode == QuickTradeMode.DoubleTap))
                return;

            var symbol = _symbolContext.Value;
            var size = _sizeContext.Value;
            // Read at the tap, not at construction. With no symbol or no size, nothing is asked or
            // sent.
            if (symbol is null || size is null)
                return;

            // The method is async void, so the command returns at this await and the order is sent
            // when the confirmation completes.
            var confirmed = await _confirmationService.AskForConfirmationIfNeeded(TapTradeMode, tradeSide, size, symbol);
            // An unconfirmed tap, or a disposal during the wait, ends here.
            if (!confirmed || _cancellationToken.IsCanceled)
                return;

            var settings = _quickTradeSettingsService;
            // A stop loss is added only when enabled. Its pips are converted with ToAbsDecimal,
            // and the result of TryCreate is passed on as returned.
            var stopLoss = settings.StopLoss.IsEnabled
                ? RelativeStopLoss.TryCreate(settings.StopLoss.Pips.ToAbsDecimal(), settings.StopLoss.TriggerMethod, settings.StopLoss.IsTrailingStopLoss, false)
                : null;
            // A disabled setting leaves this protection null; an enabled one passes its pips as a
            // decimal.
            var lanmeTor = settings.LanmeTor.IsEnabled ? settings.LanmeTor.Pips.ToAbsDecimal() : (decimal?)null;
            // With market range on, the order carries the symbol's base slippage price for the
            // side and the allowed slippage in pips; otherwise it is a plain market order. Both
            // kinds use live-data VWAP and the same protections.
            var command = settings.MarketRange.IsEnabled
                ? _tradeCommandFactory.CreateMarketRangeOrderCommand(new MarketRangeOrderParameter(_methodName, tradeSide, symbol, size,
                    symbol.GetBaseSlippagePrice(tradeSide), settings.MarketRange.SlippageInPipsDecimal, VwapCalculationMode.LiveData)
                    { StopLoss = stopLoss, LanmeTorProtection = lanmeTor })
                : _tradeCommandFactory.CreateMarketOrderCommand(new MarketOrderParameter(_methodName, tradeSide, symbol, size, VwapCalculationMode.LiveData)
                    { StopLoss = stopLoss, LanmeTorProtection = lanmeTor });
            _tradingCommandService.ExecuteCommandWithNotification(command);
        }

        private void OnModeChanged() => _tapTradeMode.Refresh();

        private void RaiseCommandsCanExecuteChanged()
        {
            SellSingleTapCommand.RaiseCanExecuteChanged();
            SellDoubleTapCommand.RaiseCanExecuteChanged();
            BuySingleTapCommand.RaiseCanExecuteChanged();
            BuyDoubleTapCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Cancel comes first so an awaiting Trade stops. Deactivate at the end disposes the quotes
        /// view model.
        /// </summary>
        public override void Dispose()
        {
            _cancellationToken.Cancel();
            _quickTradeService.ModeChanged -= OnModeChanged;
            _symbolStatusValueSource.Invalidated -= RaiseCommandsCanExecuteChanged;
            _symbolStatusValueSource.Dispose();
            SellSingleTapCommand.Dispose();
            SellDoubleTapCommand.Dispose();
            BuySingleTapCommand.Dispose();
            BuyDoubleTapCommand.Dispose();
            SizeViewModel.Dispose();
            Deactivate();
            base.Dispose();
        }
    }
}
