/*
 * Builds the shared state for a "new order" tab, keeping its trade side, comment and symbol in
 * step with injected contexts that other parts of the order screen also read and write. The
 * constructor subscribes to context, server, symbol-status and symbol events and attaches the
 * current symbol. Initialize must run afterwards: it builds the child view models, two of them
 * through abstract factory methods, and completes the initialization task. Changes to server
 * readiness, symbol status, symbol readiness and validation errors all re-query whether the
 * place-order command can run. A change of symbol re-attaches symbol events and the spot-quote
 * subscription, rebuilds the quote and daily-change view models and refreshes the sell flag.
 * Dispose detaches every handler and releases the children.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public abstract class NewOrderBaseTabViewModel
    : PageViewModelBase, INewOrderTabViewModel, ICreateOrderTabViewModel
{
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    private readonly CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Local copy of the comment; it and CommentContext each write into the other, so an edit on
    /// either side reaches both.
    /// </summary>
    private readonly IThreadSafeField<string> _comment;
    private readonly Func<IValueSourcePerDependency<PriceDeviation?>,
        IDailyChangeValueSourceViewModel> _dailyChangeValueSourceFactory;

    /// <summary>
    /// Completed only by Initialize; GetInitializationTask hands out its task, so anyone awaiting
    /// initialization resumes only once the child view models exist.
    /// </summary>
    private readonly TaskCompletionSource<object?> _initializationTaskCompletionSource;
    private readonly IThreadSafeField<bool> _isSelectedField;
    /// <summary>
    /// Reads IsShortSellingEnabled from the context's current symbol, but is recomputed only when
    /// HandleCanSellChanged calls Refresh.
    /// </summary>
    private readonly ICalculatedField<bool> _isSellEnabled;
    private readonly IPriceDeviationValueSourceFactory _priceDeviationValueSourceFactory;
    private readonly IServerCommunicator _serverCommunicator;
    private readonly ISizeWithExpectedMarginViewModelFactory _sizeWithExpectedMarginViewModelFactory;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    private readonly IStopLossContext _stopLossContext;
    private readonly IThreadSafeSymbolQuotesViewModelFactory _symbolQuotesViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolSelectorViewModel> _symbolSelectorViewModelFactory;
    /// <summary>
    /// Local copy of the trade side, kept in step with TradeSideContext in both directions like the
    /// comment.
    /// </summary>
    private readonly IThreadSafeField<TradeSide> _tradeSide;
    protected readonly ICommentContext CommentContext;
    protected readonly IEntryPriceContext EntryPriceContext;
    protected readonly ISizeContext SizeContext;
    protected readonly ISymbolContext SymbolContext;

    /// <summary>
    /// Created from the symbol context in the constructor and disposed in Dispose; its Invalidated
    /// event re-queries the place-order command.
    /// </summary>
    protected readonly ISymbolStatusValueSource SymbolStatusContextValueSource;
    protected readonly IContext<TradeSide> TradeSideContext;

    private IDailyChangeValueSourceViewModel _dailyChange;
    private ISizeWithExpectedMarginViewModel _sizeWithExpectedMarginViewModel;
    private ISubscription? _spotQuotesSubscription;
    private ISymbolStopLossViewModel _stopLossViewModel;
    private ISymbol? _symbol;
    private IMobileSymbolQuotesViewModel _symbolQuotesViewModel;
    private ISymbolSelectorViewModel _symbolSelectorViewModel;
    private ISymbolLanmeTorViewModel _lanmeTorViewModel;

    protected NewOrderBaseTabViewModel(
        IContext<TradeSide> tradeSideContext,
        ISymbolContext symbolContext,
        ISizeContext sizeContext,
        IStopLossContext stopLossContext,
        ICommentContext commentContext,
        IEntryPriceContext entryPriceContext,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        Func<ISymbolContext, ISymbolSelectorViewModel> symbolSelectorViewModelFactory,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IThreadSafeSymbolQuotesViewModelFactory symbolQuotesViewModelFactory,
        IPriceDeviationValueSourceFactory priceDeviationValueSourceFactory,
        Func<IValueSourcePerDependency<PriceDeviation?>, IDailyChangeValueSourceViewModel>
            dailyChangeValueSourceFactory,
        IServerCommunicator serverCommunicator,
        IAbstractValidator validator,
        ISizeWithExpectedMarginViewModelFactory sizeWithExpectedMarginViewModelFactory,
        Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
        Func<ISymbolContext, ISymbolDailyChangeHighLowDescriptionContextValueSource>
            symbolDailyChangeHighLowDescriptionValueSourceFactory,
        IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
        IValidationAdapterFactory validationAdapterFactory)
        : base(validator, validationAdapterFactory, ValidationMode.Always)
    {
        using (SystemTrace.Measure("NewMarketOrderTabViewModelBase base.ctor"))
        {
            _initializationTaskCompletionSource = new TaskCompletionSource<object?>();
            _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
            _symbolSelectorViewModelFactory = symbolSelectorViewModelFactory;
            _sizeWithExpectedMarginViewModelFactory = sizeWithExpectedMarginViewModelFactory;
            CommentContext = commentContext;
            _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
            _symbolQuotesViewModelFactory = symbolQuotesViewModelFactory;
            _priceDeviationValueSourceFactory = priceDeviationValueSourceFactory;
            _dailyChangeValueSourceFactory = dailyChangeValueSourceFactory;
            _serverCommunicator = serverCommunicator;
            TradeSideContext = tradeSideContext;
            SymbolStatusContextValueSource = symbolStatusValueSourceFactory(symbolContext);
            SizeContext = sizeContext;
            SymbolContext = symbolContext;
            EntryPriceContext = entryPriceContext;
            DigitsInfoViewModel = digitsInfoValueSourceFactory(symbolContext).ToThreadSafeViewModel();
            // Setting TradeSide calls OnTradeSideChanged, which writes the context. A context
            // change calls OnTradeSideContextValueChanged, which writes the field back. The
            // comment field below is wired the same way.
            _tradeSide = ThreadSafeFields.CreateMutable(this, tradeSideContext.Value,
                OnTradeSideChanged);
            _comment = ThreadSafeFields.CreateMutable(this, CommentContext.Value,
                OnCommentChanged);
            // The lambda reads SymbolContext.Value on each refresh, so after a symbol switch it
            // reflects the new symbol's short-selling setting.
            _isSellEnabled = CalculatedFields.CreateCalculatedField(this, nameof(IsSellEnabled),
                () => SymbolContext.Value.IsShortSellingEnabled);
            CommentContext.ValueChanged += CommentContextOnValueChanged;
            _serverCommunicator.IsReadyChanged += ServerCommunicatorOnIsReadyChanged;
            TradeSideContext.ValueChanged += OnTradeSideContextValueChanged;
            SymbolContext.ValueChanged += OnSymbolChanged;
            SymbolStatusContextValueSource.Invalidated += OnSymbolStatusChanged;
            // Only attaches the symbol's events and spot-quote subscription. Quote and
            // daily-change view models are built by RecreateSymbolDependentViewModels, which runs
            // on a symbol change and is protected so derived classes can also call it.
            InitializeSymbolFromContext();
            ChangeHighLowDescriptionViewModel =
                symbolDailyChangeHighLowDescriptionValueSourceFactory(SymbolContext)
                    .ToThreadSafeViewModel();
            _stopLossContext = stopLossContext;
            _cancellationTokenSource = new CancellationTokenSource();
            _isSelectedField = ThreadSafeFields.CreateMutable(this, false);
        }
    }

    /// <summary>
    /// A fixed limit exposed to the view; the Comment setter in this class stores whatever it is
    /// given.
    /// </summary>
    public int CommentMaxLength => 100;
    public virtual string CreateOrderButtonTitle => _brokerSpecificStringsProvider.NewOrderButtonTitle;
    public abstract INavigationCommand PlaceOrderCommand { get; }
    public abstract IMobileCommand ShareOrderCommand { get; }
    public bool IsSellEnabled => _isSellEnabled.Value;

    public abstract IThreadSafeValueSourceViewModel<string> PlaceOrderButtonDescriptionViewModel { get; }

    /// <summary>
    /// An empty array, so this base tab contributes no toolbar items.
    /// </summary>
    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; } =
        Array.Empty<IToolbarItemViewModel>();

    public IThreadSafeValueSourceViewModel<string> ChangeHighLowDescriptionViewModel { get; }

    public IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    /// <summary>
    /// Call once, after construction: a second call makes TaskCompletionSource.SetResult throw. The
    /// margin view model comes first, then the two abstract factories, then validation
    /// registration, and only then is the initialization task completed.
    /// </summary>
    public void Initialize()
    {
        SymbolSelectorViewModel = _symbolSelectorViewModelFactory(SymbolContext);
        SizeWithExpectedMarginViewModel = _sizeWithExpectedMarginViewModelFactory.Create(
            SymbolContext,
            SizeContext,
            TradeSideContext,
            _stopLossContext);
        LanmeTorViewModel = CreateLanmeTorViewModel();
        StopLossViewModel = CreateStopLossViewModel();
        AddChildrenForValidation(SizeWithExpectedMarginViewModel, LanmeTorViewModel, StopLossViewModel);
        _initializationTaskCompletionSource.SetResult(new object { });
    }


    /// <summary>
    /// Replacing the value disposes the previous instance; assigning the same instance again does
    /// nothing.
    /// </summary>
    public IDailyChangeValueSourceViewModel DailyChange
    {
        get => _dailyChange;
        private set
        {
            if (_dailyChange == value)
            {
                return;
            }

            _dailyChange?.Dispose();
            _dailyChange = value;
            RaisePropertyChanged(nameof(DailyChange));
        }
    }

    /// <summary>
    /// Write-only. Each assignment unhooks the old symbol's handlers and ends its quote
    /// subscription before attaching the new one. Assigning null, as Dispose does, only detaches.
    /// </summary>
    private ISymbol? Symbol
    {
        set
        {
            if (_symbol != null)
            {
                _symbol.IsReadyChanged -= SymbolOnIsReadyChanged;
                _symbol.Updated -= SymbolOnUpdated;
            }

            // Runs whether or not the new value is null, so the previous symbol's spot quotes stop
            // before any new subscription starts.
            _spotQuotesSubscription?.Unsubscribe();
            _symbol = value;
            if (_symbol != null)
            {
                _symbol.IsReadyChanged += SymbolOnIsReadyChanged;
                _symbol.Updated += SymbolOnUpdated;
                _spotQuotesSubscription =
                    _spotQuoteSubscriptionManager.SubscribeToSymbols(_symbol.Id);
            }
        }
    }

    public virtual bool IsShareOrderEnabled => false;

    public ISymbolSelectorViewModel SymbolSelectorViewModel
    {
        get => _symbolSelectorViewModel;
        private set
        {
            _symbolSelectorViewModel = value;
            RaisePropertyChanged(nameof(SymbolSelectorViewModel));
        }
    }

    public ISymbolLanmeTorViewModel LanmeTorViewModel
    {
        get => _lanmeTorViewModel;
        private set
        {
            _lanmeTorViewModel = value;
            RaisePropertyChanged(nameof(LanmeTorViewModel));
        }
    }

    public ISymbolStopLossViewModel StopLossViewModel
    {
        get => _stopLossViewModel;
        private set
        {
            _stopLossViewModel = value;
            RaisePropertyChanged(nameof(StopLossViewModel));
        }
    }

    /// <summary>
    /// Like DailyChange, replacing it disposes the previous instance, and assigning the same
    /// instance again is ignored.
    /// </summary>
    public IMobileSymbolQuotesViewModel SymbolQuotesViewModel
    {
        get => _symbolQuotesViewModel;
        private set
        {
            if (_symbolQuotesViewModel == value)
            {
                return;
            }

            _symbolQuotesViewModel?.Dispose();
            _symbolQuotesViewModel = value;
            RaisePropertyChanged(nameof(SymbolQuotesViewModel));
        }
    }

    public TradeSide TradeSide
    {
        get => _tradeSide.Get();
        set => _tradeSide.Set(value);
    }

    public string Comment
    {
        get => _comment.Get();
        set => _comment.Set(value);
    }

    public ISizeWithExpectedMarginViewModel SizeWithExpectedMarginViewModel
    {
        get => _sizeWithExpectedMarginViewModel;
        private set
        {
            _sizeWithExpectedMarginViewModel = value;
            RaisePropertyChanged(nameof(SizeWithExpectedMarginViewModel));
        }
    }

    /// <summary>
    /// True between OnActivated and OnDeactivated; derived classes read it, and overrides of those
    /// methods must call base to keep it accurate.
    /// </summary>
    protected bool IsActivated { get; private set; }

    public virtual string? TabInfoMessage { get; } = null;

    public bool IsSelected
    {
        get => _isSelectedField.Get();
        set => _isSelectedField.Set(value);
    }

    public abstract CreateOrderTabKind TabKind { get; }

    public abstract override string? Title { get; }

    public abstract override string AnalyticScreenId { get; }

    public virtual void OnActivated()
    {
        IsActivated = true;
    }

    public virtual void OnDeactivated()
    {
        IsActivated = false;
    }

    protected override Task GetInitializationTask()
    {
        return _initializationTaskCompletionSource.Task;
    }

    /// <summary>
    /// The command's CanExecute may depend on symbol status, so a status change re-queries it; the
    /// null check covers a command that a derived class has not created.
    /// </summary>
    protected virtual void OnSymbolStatusChanged()
    {
        PlaceOrderCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Field-to-context direction of the trade side and comment sync; CommentContextOnValueChanged
    /// and OnTradeSideContextValueChanged cover the reverse.
    /// </summary>
    private void OnCommentChanged(string latestValue)
    {
        CommentContext.Value = latestValue;
    }

    private void OnTradeSideChanged(TradeSide latestValue)
    {
        TradeSideContext.Value = latestValue;
    }

    private void CommentContextOnValueChanged()
    {
        Comment = CommentContext.Value;
    }

    private void ServerCommunicatorOnIsReadyChanged()
    {
        PlaceOrderCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The order matters: the symbol is attached before the dependent view models are rebuilt, and
    /// the AfterSymbolChanged hook runs last, when everything reflects the new symbol.
    /// </summary>
    private void OnSymbolChanged()
    {
        InitializeSymbolFromContext();
        RecreateSymbolDependentViewModels();
        AfterSymbolChanged();
    }

    private void InitializeSymbolFromContext()
    {
        Symbol = SymbolContext.Value;
    }

    /// <summary>
    /// Both view models are built from SymbolContext.Value. The daily-change view model wraps a
    /// fresh daily price-deviation source for that symbol.
    /// </summary>
    protected void RecreateSymbolDependentViewModels()
    {
        SymbolQuotesViewModel?.Dispose();
        SymbolQuotesViewModel = _symbolQuotesViewModelFactory.Create(SymbolContext.Value);
        DailyChange?.Dispose();
        IValueSourcePerDependency<PriceDeviation?> dailyChangeValueSource =
            _priceDeviationValueSourceFactory.CreateDailyChange(SymbolContext.Value);
        DailyChange = _dailyChangeValueSourceFactory(dailyChangeValueSource);
    }

    /// <summary>
    /// An override that does not call base loses the sell-flag refresh on a symbol switch.
    /// </summary>
    protected virtual void AfterSymbolChanged()
    {
        HandleCanSellChanged();
    }

    /// <summary>
    /// Fires when the attached symbol's own data updates, which can change whether short selling is
    /// enabled without any switch of symbol.
    /// </summary>
    protected virtual void SymbolOnUpdated()
    {
        HandleCanSellChanged();
    }

    protected virtual void HandleCanSellChanged()
    {
        _isSellEnabled.Refresh();
    }

    protected abstract ISymbolLanmeTorViewModel CreateLanmeTorViewModel();
    protected abstract ISymbolStopLossViewModel CreateStopLossViewModel();

    private void SymbolOnIsReadyChanged()
    {
        PlaceOrderCommand?.RaiseCanExecuteChanged();
    }

    protected virtual void OnTradeSideContextValueChanged()
    {
        TradeSide = TradeSideContext.Value;
    }

    /// <summary>
    /// Validation errors change whether an order may be placed, so the command is re-queried after
    /// the base handling.
    /// </summary>
    protected override void OnErrorsChanged()
    {
        base.OnErrorsChanged();
        PlaceOrderCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Handlers are detached first, so context, server and status events no longer reach this
    /// instance while it tears down. Children created in Initialize use null checks because they
    /// stay null if Initialize never ran; DigitsInfoViewModel is set in the constructor.
    /// </summary>
    public override void Dispose()
    {
        TradeSideContext.ValueChanged -= OnTradeSideContextValueChanged;
        SymbolContext.ValueChanged -= OnSymbolChanged;
        CommentContext.ValueChanged -= CommentContextOnValueChanged;
        _serverCommunicator.IsReadyChanged -= ServerCommunicatorOnIsReadyChanged;

        SymbolStatusContextValueSource.Invalidated -= OnSymbolStatusChanged;
        _cancellationTokenSource.CancelAndDispose();
        PlaceOrderCommand?.Dispose();
        ShareOrderCommand?.Dispose();
        _tradeSide.Dispose();
        _comment.Dispose();
        SymbolQuotesViewModel?.Dispose();
        // Goes through the Symbol setter, which detaches the symbol's handlers and ends the
        // spot-quote subscription.
        Symbol = null;
        SymbolSelectorViewModel?.Dispose();
        LanmeTorViewModel?.Dispose();
        StopLossViewModel?.Dispose();
        DailyChange?.Dispose();
        DigitsInfoViewModel.Dispose();
        SizeWithExpectedMarginViewModel?.Dispose();
        ChangeHighLowDescriptionViewModel?.Dispose();
        SymbolStatusContextValueSource.Dispose();
        _isSelectedField.Dispose();
        base.Dispose();
    }
}
