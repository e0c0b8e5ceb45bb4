/*
 * Market depth card that shows a fixed five-row order book for the current symbol. The constructor
 * wires the navigation command and the DOM-enabled flag, and it prepares an unstarted
 * Initialization task. When that task is started, the trading availability view model, the row
 * collection and a depth quote subscriber are built on the main thread dispatcher. Each symbol
 * context change disposes those three objects, rebuilds them for the new symbol, and then
 * refreshes IsEnabledForSymbol. Dispose unsubscribes from the context first, then releases the
 * command and the three child objects.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;
using Mobile.ViewModels.Apps.TradeApp.SymbolQuickInfo;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.Info;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

[Export(typeof(ISymbolOverviewMarketDepthCardViewModel))]
public class SymbolOverviewMarketDepthCardViewModel:ViewModel, ISymbolOverviewMarketDepthCardViewModel
{
    /// <summary>
    /// Passed to CreateWithFixedLength, so the collection always has five rows per side or in
    /// total, as the collection factory defines it.
    /// </summary>
    public const int NumberOfRows = 5;

    private readonly IDepthQuoteSubscriptionManagerFactory _depthQuoteSubscriptionManagerFactory;
    /// <summary>
    /// Tracks the current symbol category's IsDomEnabled flag; it is recomputed only when
    /// OnSymbolContextChanged calls Refresh.
    /// </summary>
    private readonly ICalculatedField<bool> _isEnabledForSymbol;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IMarketDepthItemsCollectionViewModelFactory _marketDepthItemsCollectionViewModelFactory;
    private readonly Func<ISymbol, IMarketDepthTradingAvailabilityViewModel> _marketDepthTradingAvailabilityViewModelFactory;
    private readonly INavigationService _navigationService;

    private readonly ISymbolContext _symbolContext;
    private IMarketDepthItemsCollectionViewModel _collectionViewModel;
    /// <summary>
    /// Nullable because it stays null until the first Initialize runs.
    /// </summary>
    private IDepthQuoteSubscriber? _depthQuoteSubscriber;

    private IMarketDepthTradingAvailabilityViewModel _marketDepthTradingAvailabilityViewModel;

    public SymbolOverviewMarketDepthCardViewModel(ISymbolContext symbolContext,
        Func<ISymbol, IMarketDepthTradingAvailabilityViewModel> marketDepthTradingAvailabilityViewModelFactory,
        IDepthQuoteSubscriptionManagerFactory depthQuoteSubscriptionManagerFactory,
        IMarketDepthItemsCollectionViewModelFactory marketDepthItemsCollectionViewModelFactory,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        _marketDepthTradingAvailabilityViewModelFactory = marketDepthTradingAvailabilityViewModelFactory;
        _depthQuoteSubscriptionManagerFactory = depthQuoteSubscriptionManagerFactory;
        _marketDepthItemsCollectionViewModelFactory = marketDepthItemsCollectionViewModelFactory;
        _symbolContext = symbolContext;
        _navigationService = navigationService;
        _mainThreadDispatcher = mainThreadDispatcher;

        // The lambda reads _symbolContext.Value at evaluation time, so after a Refresh it reflects
        // whichever symbol is current then.
        _isEnabledForSymbol = CalculatedFields.CreateCalculatedField(this, nameof(IsEnabledForSymbol), () => _symbolContext.Value.Category.IsDomEnabled);

        // new Task creates a cold task that nothing in this class starts. Initialize therefore
        // first runs only when a consumer starts Initialization, or when the symbol changes.
        Initialization = new Task(InitializeInMainThreadDispatcher);
        NavigateToMarketDepthPageCommand = navigationCommandFactory.Create(NavigateToMarketDepthPage);
        // Removed first thing in Dispose, so a late symbol change cannot rebuild children of a
        // disposed card.
        _symbolContext.ValueChanged += OnSymbolContextChanged;
    }

    public Task Initialization { get; }

    public IMarketDepthItemsCollectionViewModel CollectionViewModel
    {
        get => _collectionViewModel;
        private set => SetProperty(ref _collectionViewModel, value);
    }

    public IMobileCommand NavigateToMarketDepthPageCommand { get; }

    public bool IsEnabledForSymbol => _isEnabledForSymbol.Value;

    public IMarketDepthTradingAvailabilityViewModel MarketDepthTradingAvailabilityViewModel
    {
        get => _marketDepthTradingAvailabilityViewModel;
        private set => SetProperty(ref _marketDepthTradingAvailabilityViewModel, value);
    }

    private void OnSymbolContextChanged()
    {
        // Old children are disposed before Initialize overwrites the fields; reversing the order
        // would drop the old instances without disposing them. The flag is refreshed last so
        // bindings see the new symbol's DOM setting.
        DisposeViewModels();
        Initialize();
        _isEnabledForSymbol.Refresh();
    }

    private void DisposeViewModels()
    {
        // Null-conditional calls cover the case where Initialize has not run yet, for example on a
        // Dispose before Initialization was started.
        _marketDepthTradingAvailabilityViewModel?.Dispose();
        _collectionViewModel?.Dispose();
        _depthQuoteSubscriber?.Dispose();
    }

    private void Initialize()
    {
        // Each child is created from the symbol current at this moment; none of them follows later
        // changes by itself, which is why OnSymbolContextChanged rebuilds all three.
        MarketDepthTradingAvailabilityViewModel = _marketDepthTradingAvailabilityViewModelFactory(_symbolContext.Value);
        CollectionViewModel = _marketDepthItemsCollectionViewModelFactory.CreateWithFixedLength(_symbolContext.Value, NumberOfRows);
        // The subscriber gets a ConstantValueSource wrapping the current symbol plus a constant
        // true, so its inputs never change and a new subscriber is needed per symbol.
        _depthQuoteSubscriber = _depthQuoteSubscriptionManagerFactory.Create(new ConstantValueSource<ISymbol>(_symbolContext.Value), ConstantValueSource.From(true));
    }

    private void InitializeInMainThreadDispatcher()
    {
        // Marshals Initialize onto the main thread at normal priority with no cancellation, so the
        // property setters for CollectionViewModel and MarketDepthTradingAvailabilityViewModel run
        // there.
        _mainThreadDispatcher.ExecuteAsync(() =>
            {
                Initialize();
            }, nameof(InitializeInMainThreadDispatcher), DispatcherPriority.Normal,
            PublicCancellationToken.None);
    }
    
    private void NavigateToMarketDepthPage()
    {
        // The market depth page receives the current symbol's Id and Name at the moment the
        // command executes.
        _navigationService.Push(typeof(MarketDepthPageViewModel), new MarketDepthViewModelParameter{SymbolId = _symbolContext.Value.Id, SymbolName = _symbolContext.Value.Name});
    }

    public override void Dispose()
    {
        // Unsubscribing before DisposeViewModels ensures no rebuild can happen between disposing
        // the children and disposing the base.
        _symbolContext.ValueChanged -= OnSymbolContextChanged;
        NavigateToMarketDepthPageCommand.Dispose();
        DisposeViewModels();
        base.Dispose();
    }
}
