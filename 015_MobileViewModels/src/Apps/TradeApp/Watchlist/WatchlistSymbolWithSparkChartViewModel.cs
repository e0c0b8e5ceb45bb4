/*
 * A watchlist row view model for one symbol. It exposes bid and ask quotes, their trend
 * directions, daily deviation text, open-position count, and enabled and selected state as
 * calculated fields, plus commands for buy, sell, symbol overview, the phone full-screen chart and
 * tablet symbol selection. Each field is refreshed by its own event: quote and direction events
 * from the subscribed watchlist symbol item, invalidation of the positions-count and daily-change
 * value sources, symbol state changes, or the tablet chart context's symbol change. When the
 * wrapper swaps its symbol item, the handlers move from the old item to the new one and every
 * field except the selection flag is refreshed. Dispose detaches all handlers and disposes the
 * owned commands, value source, spark chart and symbol context.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Converters;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.ValueSources.Positions;
#nullable enable
namespace Mobile.ViewModels.Apps.TradeApp.Watchlist
{
    /// <summary>
    /// One instance is created per child lifetime scope. SymbolWrapper, WatchlistSymbolItem,
    /// SymbolModel, SymbolState, SymbolName and DailyChange are not declared here and come from the
    /// base class.
    /// </summary>
    [Export(typeof(IWatchlistSymbolWithSparkChartViewModel), Kind = InstanceKind.SingleInstancePerChildLifetimeScope)]
    public class WatchlistSymbolWithSparkChartViewModel : WatchlistSymbolViewModelBase, IWatchlistSymbolWithSparkChartViewModel
    {
        readonly IChartRepository _chartRepository;
        readonly Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> _phoneFullScreenChartViewModelFactory;
        readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactoryWithoutLifetimeScope;
        /// <summary>
        /// The item whose events are currently attached. It is kept apart from WatchlistSymbolItem
        /// so that unsubscribing still reaches the old item after the wrapper has already switched
        /// to a new one; the quote and direction fields read from this item.
        /// </summary>
        IWatchlistSymbolItem _subscribedWatchlistSymbolItem;
        /// <summary>
        /// The context behind the most recently opened phone full-screen chart. It stays null until
        /// the first opening, is disposed and replaced on each later opening, and is disposed with
        /// this view model.
        /// </summary>
        ISymbolContext? _symbolContext;
        public WatchlistSymbolWithSparkChartViewModel(IWatchlistSymbolWrapper watchlistSymbol, IDailyChangeValueSourceViewModelFactory dailyChangeValueSourceViewModelFactory, ISymbolStateDescriptionService stateDescriptionService, INavigationCommandFactory navigationCommandFactory, IWatchlistSymbolSpotQuotesSubscriberFactory watchlistSymbolSpotQuotesSubscriberFactory, ISymbolPositionsCountValueSourceFactory symbolPositionsCountValueSourceFactory, Func<IWatchlistSymbolWrapper, ISparkChartViewModel> sparkChartViewModelFactory, ISymbolOverviewMeasure symbolOverviewMeasure, INavigationService navigationService, IBuySellClickedFromWatchlistEventSource buySellClickedFromWatchlistEventSource, ITabletFullScreenChartContext tabletFullScreenChartContext, IMobileRelayCommandFactory mobileRelayCommandFactory, Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> phoneFullScreenChartViewModelFactory, IChartRepository chartRepository, ISymbolContextFactoryWithoutLifetimeScope symbolContextFactoryWithoutLifetimeScope, ISpecialConnectionLossProvider specialConnectionLossProvider) : base(watchlistSymbol, dailyChangeValueSourceViewModelFactory, stateDescriptionService, watchlistSymbolSpotQuotesSubscriberFactory, specialConnectionLossProvider)
        {
            ChartViewModel = sparkChartViewModelFactory.Invoke(SymbolWrapper);
            _symbolOverviewMeasure = symbolOverviewMeasure;
            _navigationService = navigationService;
            _buySellClickedFromWatchlistEventSource = buySellClickedFromWatchlistEventSource;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            _phoneFullScreenChartViewModelFactory = phoneFullScreenChartViewModelFactory;
            _chartRepository = chartRepository;
            _symbolContextFactoryWithoutLifetimeScope = symbolContextFactoryWithoutLifetimeScope;
            // Assigned here so the positions-count source below can read its Name. It also
            // satisfies the non-nullable field before SubscribeToSymbolItem stores the same item
            // again.
            _subscribedWatchlistSymbolItem = WatchlistSymbolItem;
            _positionsCountValueSource = symbolPositionsCountValueSourceFactory.Create(_subscribedWatchlistSymbolItem.Name);

            // Commands
            ShowSymbolOverviewCommand = navigationCommandFactory.Create(ShowSymbolOverview, CanExecute);
            // Both navigation commands share CanExecute, so neither can run until the chart
            // repository reports IsReady.
            ShowPhoneFullScreenChartCommand = navigationCommandFactory.Create(ShowPhoneFullScreenChart, CanExecute);
            // No can-execute predicate is given. Selection only needs a symbol model, and
            // SelectSymbol checks for one itself.
            SelectSymbolCommand = mobileRelayCommandFactory.Create(SelectSymbol, null);

            // Until Ready fires, the two commands above report that they cannot execute. This
            // handler makes bound controls query them again.
            _chartRepository.Ready += RefreshNavigationCommandsCanExecute;

            // These lambdas read _subscribedWatchlistSymbolItem rather than the wrapper's current
            // item, so they only see a new item after SubscribeToSymbolItem has stored it.
            _askDirection = CalculatedFields.CreateCalculatedField(this, nameof(AskDirection), () => _subscribedWatchlistSymbolItem.AskDirection);
            _bidDirection = CalculatedFields.CreateCalculatedField(this, nameof(BidDirection), () => _subscribedWatchlistSymbolItem.BidDirection);

            _bid = CalculatedFields.CreateCalculatedField(this, nameof(Bid), () => _subscribedWatchlistSymbolItem.Bid);
            _ask = CalculatedFields.CreateCalculatedField(this, nameof(Ask), () => _subscribedWatchlistSymbolItem.Ask);

            _isSymbolEnabledField = CalculatedFields.CreateCalculatedField(this, nameof(IsSymbolEnabled), () => CalculateIsSymbolEnabled());
            _positionsCount = CalculatedFields.CreateCalculatedField(this, nameof(PositionsCount), () => _positionsCountValueSource.Value);
            _dailyDeviationTextField = CalculatedFields.CreateCalculatedField(this, nameof(DailyDeviationText), () => CalculateDailyDeviationText());
            // Selection is refreshed only when the tablet chart's symbol changes.
            // RefreshAllCalculationFields does not touch it.
            _isSelected = CalculatedFields.CreateCalculatedField(this, nameof(IsSelected), () => CalculateIsSelected());

            // Subscription comes after every field is created, because the event handlers call
            // Refresh on these fields.
            SubscribeToSymbolItem();
            _positionsCountValueSource.Invalidated += RefreshPositionsCountOnValueSourceInvalidated;
            SymbolWrapper.SymbolItemChanged += OnSymbolItemChanged;

            // Buy and sell are created without a can-execute predicate, unlike the overview and
            // chart commands, so they do not wait for the chart repository.
            BuyCommand = navigationCommandFactory.Create(BuyOrShowSymbolOverview);
            SellCommand = navigationCommandFactory.Create(SellOrShowSymbolOverview);
            _tabletFullScreenChartContext.SymbolChanged += OnTabletFullScreenChartSymbolChanged;
        }

        public INavigationCommand ShowPhoneFullScreenChartCommand { get; }

        public IMobileCommand SelectSymbolCommand { get; }

        public TrendDirection AskDirection => _askDirection.Value;

        public TrendDirection BidDirection => _bidDirection.Value;

        public bool IsSelected => _isSelected.Value;

        public Quote? Bid => _bid.Value;

        public Quote? Ask => _ask.Value;

        public INavigationCommand ShowSymbolOverviewCommand { get; }

        public bool IsSymbolEnabled => _isSymbolEnabledField.Value;

        public string DailyDeviationText => _dailyDeviationTextField.Value;

        public int PositionsCount => _positionsCount.Value;

        public ISparkChartViewModel ChartViewModel { get; }

        public INavigationCommand SellCommand { get; }

        public INavigationCommand BuyCommand { get; }

        /// <summary>
        /// Runs when the chart repository becomes ready. Both commands then report executable, and
        /// bound controls must be told to query CanExecute again.
        /// </summary>
        void RefreshNavigationCommandsCanExecute()
        {
            ShowPhoneFullScreenChartCommand.RaiseCanExecuteChanged();
            ShowSymbolOverviewCommand.RaiseCanExecuteChanged();
        }

        void OnTabletFullScreenChartSymbolChanged()
        {
            _isSelected.Refresh();
        }

        /// <summary>
        /// Selection is an identity check: the row is selected only when its SymbolModel is the
        /// same instance the tablet chart context holds. A row with no model is never selected.
        /// </summary>
        bool CalculateIsSelected()
        {
            if (SymbolModel == null)
            {
                return false;
            }

            return ReferenceEquals(SymbolModel, _tabletFullScreenChartContext.Symbol);
        }

        /// <summary>
        /// Does nothing when the row has no symbol model. Otherwise the tablet chart switches
        /// symbol, and its SymbolChanged event then refreshes IsSelected on every subscribed row.
        /// </summary>
        void SelectSymbol()
        {
            if (SymbolModel != null)
            {
                _tabletFullScreenChartContext.ChangeSymbol(SymbolModel);
            }
        }

        bool CanExecute()
        {
            return _chartRepository.IsReady;
        }

        /// <summary>
        /// The base handling runs first, then the enabled flag is recalculated from the new
        /// SymbolState.
        /// </summary>
        protected override void OnSymbolStateChanged()
        {
            base.OnSymbolStateChanged();
            _isSymbolEnabledField.Refresh();
        }

        /// <summary>
        /// The overview measurement starts before navigation, and the trace scope stays open until
        /// this method returns, so it spans building the parameters and the push.
        /// </summary>
        void ShowSymbolOverview()
        {
            _symbolOverviewMeasure.StartInMainThread(SymbolName);
            using var __ = SystemTrace.Measure("ShowSymbolOverview");
            var symbolOverviewViewModelParameters = new SymbolOverviewViewModelParameters
            {
                SymbolName = SymbolName
            };
            _navigationService.Push(typeof(SymbolOverviewViewModel), symbolOverviewViewModelParameters);
        }

        /// <summary>
        /// Opens the chart for the symbol model of the wrapper's current item. If that item has no
        /// model, it returns without navigating and keeps the previous symbol context.
        /// </summary>
        void ShowPhoneFullScreenChart()
        {
            var symbol = SymbolWrapper.WatchlistSymbolItem.TryGetSymbolModel();
            if (symbol == null)
            {
                return;
            }

            // The previous context is disposed before it is replaced, so at most one context
            // created here is alive at a time.
            _symbolContext?.Dispose();
            _symbolContext = _symbolContextFactoryWithoutLifetimeScope.CreateForSymbol(symbol);
            var phoneFullScreenChartViewModel = _phoneFullScreenChartViewModelFactory.Invoke(_chartRepository.LocalChartContext, _symbolContext);
            // The returned task is not awaited, so the view model is pushed right after
            // initialization has started.
            phoneFullScreenChartViewModel.InitializeAsync(new FullScreenChartViewModelParameters
            {
                PendingOrdersVisibilityMode = PendingOrdersVisibilityMode.Visible,
                ShowPositionsAndOrdersOptions = true,
                IsSymbolTradeAvailable = true
            });
            // The explicit cast throws InvalidCastException if the factory returns a view model
            // that does not implement INavigatableViewModel.
            _navigationService.Push((INavigatableViewModel)phoneFullScreenChartViewModel);
        }

        /// <summary>
        /// With no symbol model, nothing happens. A disabled symbol opens the symbol overview
        /// instead of an order form. Otherwise the buy click is reported and a market-order form
        /// opens with the Buy side preselected.
        /// </summary>
        void BuyOrShowSymbolOverview()
        {
            if (SymbolModel == null)
            {
                return;
            }

            if (SymbolState.IsSymbolDisabled())
            {
                // This runs through the command object, so the overview opens with the same
                // measurement and trace as a direct tap.
                ShowSymbolOverviewCommand.Execute();
            }
            else
            {
                var symbolName = SymbolModel.Name;
                // The event is raised before navigation, using the name captured from the current
                // symbol model.
                _buySellClickedFromWatchlistEventSource.RaiseEvent(TradeSide.Buy, symbolName);
                var createOrderViewModelParameters = new CreateOrderViewModelParameters
                {
                    TradeSide = TradeSide.Buy,
                    SymbolName = symbolName,
                    DesiredTabKind = CreateOrderTabKind.Market
                };
                _navigationService.Push(typeof(CreateOrderViewModel), createOrderViewModelParameters);
            }
        }

        /// <summary>
        /// Mirrors BuyOrShowSymbolOverview, with TradeSide.Sell in both the event and the order
        /// parameters.
        /// </summary>
        void SellOrShowSymbolOverview()
        {
            if (SymbolModel == null)
            {
                return;
            }

            if (SymbolState.IsSymbolDisabled())
            {
                ShowSymbolOverviewCommand.Execute();
            }
            else
            {
                var symbolName = SymbolModel.Name;
                _buySellClickedFromWatchlistEventSource.RaiseEvent(TradeSide.Sell, symbolName);
                var createOrderViewModelParameters = new CreateOrderViewModelParameters
                {
                    TradeSide = TradeSide.Sell,
                    SymbolName = symbolName,
                    DesiredTabKind = CreateOrderTabKind.Market
                };
                _navigationService.Push(typeof(CreateOrderViewModel), createOrderViewModelParameters);
            }
        }

        /// <summary>
        /// The order matters. Unsubscribing first detaches from the stored old item, subscribing
        /// then stores the new item, and refreshing last makes the fields read from the new item.
        /// </summary>
        void OnSymbolItemChanged()
        {
            UnsubscribeFromSymbolItem();
            SubscribeToSymbolItem();
            RefreshAllCalculationFields();
        }

        /// <summary>
        /// Used by IsSymbolEnabled, the negation of the state check that buy and sell use to fall
        /// back to the overview.
        /// </summary>
        bool CalculateIsSymbolEnabled()
        {
            return !SymbolState.IsSymbolDisabled();
        }

        /// <summary>
        /// Refreshes every field that depends on the symbol item. The selection flag depends only
        /// on the tablet chart context, so it is left out.
        /// </summary>
        void RefreshAllCalculationFields()
        {
            _askDirection.Refresh();
            _bidDirection.Refresh();
            _bid.Refresh();
            _ask.Refresh();
            _isSymbolEnabledField.Refresh();
            _positionsCount.Refresh();
            _dailyDeviationTextField.Refresh();
        }

        void OnAskDirectionChanged() => _askDirection.Refresh();

        void OnBidDirectionChanged() => _bidDirection.Refresh();

        /// <summary>
        /// Base handling runs first, then the deviation text is rebuilt from the current
        /// DailyChange.
        /// </summary>
        protected override void OnDailyChangeValueSourceInvalidated()
        {
            base.OnDailyChangeValueSourceInvalidated();
            _dailyDeviationTextField.Refresh();
        }

        /// <summary>
        /// Produces "&lt;pips&gt; (&lt;percent&gt;)" from the two converters. When DailyChange is
        /// null, both converters receive null.
        /// </summary>
        string CalculateDailyDeviationText()
        {
            var dailyDeviationInPercentageText = DailyChangePercentConverter.Convert(DailyChange?.PriceDeviationInPercentage);
            var dailyDeviationInPipsText = DailyChangePipsConverter.Convert(DailyChange?.PriceDeviationInPips);
            return $"{dailyDeviationInPipsText} ({dailyDeviationInPercentageText})";
        }

        void RefreshPositionsCountOnValueSourceInvalidated()
        {
            _positionsCount.Refresh();
        }

        /// <summary>
        /// Only the side flagged as changed is refreshed, so a bid-only tick raises no Ask
        /// notification.
        /// </summary>
        void OnSymbolQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
        {
            if (quoteChangedFlags.WasBidChanged)
            {
                _bid.Refresh();
            }

            if (quoteChangedFlags.WasAskChanged)
            {
                _ask.Refresh();
            }
        }

        /// <summary>
        /// The item is stored before its events are attached, so a later UnsubscribeFromSymbolItem
        /// detaches from exactly this item.
        /// </summary>
        void SubscribeToSymbolItem()
        {
            _subscribedWatchlistSymbolItem = WatchlistSymbolItem;
            _subscribedWatchlistSymbolItem.QuotesChanged += OnSymbolQuotesChanged;
            _subscribedWatchlistSymbolItem.AskDirectionChanged += OnAskDirectionChanged;
            _subscribedWatchlistSymbolItem.BidDirectionChanged += OnBidDirectionChanged;
        }

        /// <summary>
        /// Uses the stored item rather than WatchlistSymbolItem, which may already point to the
        /// replacement.
        /// </summary>
        void UnsubscribeFromSymbolItem()
        {
            _subscribedWatchlistSymbolItem.QuotesChanged -= OnSymbolQuotesChanged;
            _subscribedWatchlistSymbolItem.AskDirectionChanged -= OnAskDirectionChanged;
            _subscribedWatchlistSymbolItem.BidDirectionChanged -= OnBidDirectionChanged;
        }

        /// <summary>
        /// All event handlers are detached before the owned objects are disposed, and base.Dispose
        /// runs last. The symbol context is disposed only if a phone chart was ever opened.
        /// </summary>
        public override void Dispose()
        {
            UnsubscribeFromSymbolItem();
            SymbolWrapper.SymbolItemChanged -= OnSymbolItemChanged;
            _positionsCountValueSource.Invalidated -= RefreshPositionsCountOnValueSourceInvalidated;
            _tabletFullScreenChartContext.SymbolChanged -= OnTabletFullScreenChartSymbolChanged;
            _chartRepository.Ready -= RefreshNavigationCommandsCanExecute;
            BuyCommand.Dispose();
            SellCommand.Dispose();
            _positionsCountValueSource.Dispose();
            ShowSymbolOverviewCommand.Dispose();
            ShowPhoneFullScreenChartCommand.Dispose();
            ChartViewModel.Dispose();
            SelectSymbolCommand.Dispose();
            _symbolContext?.Dispose();
            base.Dispose();
        }

        readonly ISymbolOverviewMeasure _symbolOverviewMeasure;
        readonly INavigationService _navigationService;
        readonly IBuySellClickedFromWatchlistEventSource _buySellClickedFromWatchlistEventSource;
        readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        readonly ICalculatedField<Quote?> _ask;
        readonly ICalculatedField<TrendDirection> _askDirection;
        readonly ICalculatedField<Quote?> _bid;
        readonly ICalculatedField<TrendDirection> _bidDirection;
        readonly ICalculatedField<string?> _dailyDeviationTextField;
        readonly ICalculatedField<bool> _isSelected;
        readonly ICalculatedField<bool> _isSymbolEnabledField;
        readonly ICalculatedField<int> _positionsCount;
        /// <summary>
        /// Owned by this view model: it is created from the item's name in the constructor, drives
        /// PositionsCount through its Invalidated event, and is disposed here.
        /// </summary>
        readonly IPositionsCountValueSource _positionsCountValueSource;
    }
}
