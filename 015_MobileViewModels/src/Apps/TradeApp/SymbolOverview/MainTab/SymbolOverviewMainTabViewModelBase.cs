/*
 * Base view model for a symbol's main overview tab. It holds a set of card view models, a toolbar
 * items provider and an order action button. The constructor stores the card factories and builds
 * the toolbar provider and action button at once. Cards are built later: starting the
 * `Initialization` task hands `InitializeCards` to the main-thread dispatcher, which waits for the
 * chart repository, returns early if the tab was disposed, and then calls `CreateCards`. Each card
 * is assigned through its property, which raises PropertyChanged. `Dispose` sets a flag that stops
 * pending card creation, then disposes whatever was built.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;

/// <summary>
/// Derived classes must supply `OnActivated` and `OnDeactivated`. They can override `CreateCards`
/// to build extra cards or pre-set some cards, because the base version keeps any card that is
/// already set.
/// </summary>
public abstract class SymbolOverviewMainTabViewModelBase : TabViewModel, ISymbolOverviewMainTabViewModelBase
{
    private readonly IChartRepository _chartRepository;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    /// <summary>
    /// Nullable. It is passed unchanged to the plugins card factory and is not read anywhere else
    /// here.
    /// </summary>
    private readonly long? _pluginId;
    private readonly Func<ISymbolContext, ISymbolOverviewAutochartistsCardViewModel> _symbolOverviewAutochartistsCardViewModelFactory;
    private readonly Func<IChartJsonContext, ISymbolContext, ISymbolOverviewChartCardViewModel> _symbolOverviewChartCardViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolOverviewDetailsCardViewModel> _symbolOverviewDetailsCardViewModelFactory;
    private readonly ISymbolOverviewLeverageCardViewModelFactory _symbolOverviewLeverageCardViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolOverviewMarketDepthCardViewModel> _symbolOverviewMarketDepthCardViewModelFactory;
    private readonly ISymbolOverviewMarketHoursCardViewModelFactory _symbolOverviewMarketHoursCardViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolOverviewNewsCardViewModel> _symbolOverviewNewsCardViewModelFactory;
    private readonly ISymbolOverviewPluginsCardViewModelFactory _symbolOverviewPluginsCardViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolOverviewPriceAlertCardViewModel> _symbolOverviewPriceAlertCardViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolOverviewSentimentsCardViewModel> _symbolOverviewSentimentsCardViewModelFactory;
    private readonly Func<ISymbolContext, ISymbolOverviewSymbolDescriptionCardViewModel> _symbolOverviewSymbolDescriptionCardViewModelFactory;
    private readonly ISymbolOverviewTradeStatisticsCardViewModelFactory _symbolOverviewTradeStatisticsCardViewModelFactory;
    /// <summary>
    /// Created once in the constructor from the symbol context and disposed in `Dispose`. It stays
    /// valid for the whole life of this view model.
    /// </summary>
    private readonly ISymbolOverviewTabViewModelToolbarItemsProvider _tabToolbarItemsProvider;

    /// <summary>
    /// Protected so derived classes can read it. This one context is passed to every card factory,
    /// so all cards on the tab describe the same symbol.
    /// </summary>
    protected readonly ISymbolContext SymbolContext;
    /// <summary>
    /// The card fields below stay null until `CreateCards` runs, and stay null for good if the tab
    /// is disposed before that. Every reader, including `Dispose`, must allow for null.
    /// </summary>
    private ISymbolOverviewAutochartistsCardViewModel _symbolOverviewAutochartistsCardViewModel;
    private ISymbolOverviewChartCardViewModel _symbolOverviewChartCardViewModel;
    private ISymbolOverviewDetailsCardViewModel _symbolOverviewDetailsCardViewModel;
    private ISymbolOverviewLeverageCardViewModel _symbolOverviewLeverageCardViewModel;
    private ISymbolOverviewMarketDepthCardViewModel _symbolOverviewMarketDepthCardViewModel;
    private ISymbolOverviewMarketHoursCardViewModel _symbolOverviewMarketHoursCardViewModel;
    private ISymbolOverviewNewsCardViewModel _symbolOverviewNewsCardViewModel;
    private ISymbolOverviewPluginsCardViewModel _symbolOverviewPluginsCardViewModel;
    private ISymbolOverviewPriceAlertCardViewModel _symbolOverviewPriceAlertCardViewModel;
    private ISymbolOverviewSentimentsCardViewModel _symbolOverviewSentimentsCardViewModel;
    private ISymbolOverviewSymbolDescriptionCardViewModel _symbolOverviewSymbolDescriptionCardViewModel;
    private ISymbolOverviewTradeStatisticsCardViewModel _symbolOverviewTradeStatisticsCardViewModel;
    /// <summary>
    /// Written by `Dispose` and read in `InitializeCards` after an await, so the two can run at
    /// different times and possibly on different threads. `volatile` makes the write visible to the
    /// later read.
    /// </summary>
    private volatile bool _isDisposed;

    protected SymbolOverviewMainTabViewModelBase(ISymbolContext symbolContext,
        long? pluginId,
        IMainThreadDispatcher mainThreadDispatcher,
        Func<IChartJsonContext, ISymbolContext, ISymbolOverviewChartCardViewModel> symbolOverviewChartCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewSentimentsCardViewModel> symbolOverviewSentimentsCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewMarketDepthCardViewModel> symbolOverviewMarketDepthCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewNewsCardViewModel> symbolOverviewNewsCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewSymbolDescriptionCardViewModel> symbolOverviewSymbolDescriptionCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewAutochartistsCardViewModel> symbolOverviewAutochartistsCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewDetailsCardViewModel> symbolOverviewDetailsCardViewModelFactory,
        ISymbolOverviewTradeStatisticsCardViewModelFactory symbolOverviewTradeStatisticsCardViewModelFactory,
        ISymbolOverviewMarketHoursCardViewModelFactory symbolOverviewMarketHoursCardViewModelFactory,
        ISymbolOverviewLeverageCardViewModelFactory symbolOverviewLeverageCardViewModelFactory,
        ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
        Func<ISymbolContext, ICreateMarketOrderParametersFromSymbolContextFactory> createOrderParametersFactoryFactory,
        Func<ISymbolContext, ISymbolOverviewTabViewModelToolbarItemsProvider> toolbarItemsProviderFactory,
        Func<ISymbolContext, ISymbolOverviewPriceAlertCardViewModel> symbolOverviewPriceAlertCardViewModelFactory,
        IChartRepository chartRepository,
        ISymbolOverviewPluginsCardViewModelFactory symbolOverviewPluginsCardViewModelFactory)
    {
        SymbolContext = symbolContext;
        _pluginId = pluginId;
        _mainThreadDispatcher = mainThreadDispatcher;
        _symbolOverviewChartCardViewModelFactory = symbolOverviewChartCardViewModelFactory;
        _symbolOverviewSentimentsCardViewModelFactory = symbolOverviewSentimentsCardViewModelFactory;
        _symbolOverviewMarketDepthCardViewModelFactory = symbolOverviewMarketDepthCardViewModelFactory;
        _symbolOverviewNewsCardViewModelFactory = symbolOverviewNewsCardViewModelFactory;
        _symbolOverviewSymbolDescriptionCardViewModelFactory = symbolOverviewSymbolDescriptionCardViewModelFactory;
        _symbolOverviewAutochartistsCardViewModelFactory = symbolOverviewAutochartistsCardViewModelFactory;
        _symbolOverviewDetailsCardViewModelFactory = symbolOverviewDetailsCardViewModelFactory;
        _symbolOverviewTradeStatisticsCardViewModelFactory = symbolOverviewTradeStatisticsCardViewModelFactory;
        _symbolOverviewMarketHoursCardViewModelFactory = symbolOverviewMarketHoursCardViewModelFactory;
        _symbolOverviewLeverageCardViewModelFactory = symbolOverviewLeverageCardViewModelFactory;
        _symbolOverviewPriceAlertCardViewModelFactory = symbolOverviewPriceAlertCardViewModelFactory;
        _chartRepository = chartRepository;
        // Built eagerly, unlike the cards, so `TabToolbarItemViewModelCollection` can be read
        // before initialization without hitting null.
        _tabToolbarItemsProvider = toolbarItemsProviderFactory.Invoke(symbolContext);
        _symbolOverviewPluginsCardViewModelFactory = symbolOverviewPluginsCardViewModelFactory;

        // The button gets a market-order parameters factory bound to this symbol's context. It
        // exists from construction on, so `Dispose` calls it without a null check.
        ActionButtonViewModel = createOrderActionButtonViewModelFactory.Create(createOrderParametersFactoryFactory.Invoke(symbolContext));

        // `new Task` makes an unstarted task, so no card is built until some caller runs
        // `Initialization.Start()`. Starting it a second time would throw, because a task can only
        // be started once.
        Initialization = new Task(StartInitCards);
    }

    /// <summary>
    /// The setter is private and raises PropertyChanged. Bindings made while the card is still null
    /// then update once `CreateCards` assigns it. The other card properties follow the same
    /// pattern.
    /// </summary>
    public ISymbolOverviewMarketDepthCardViewModel SymbolOverviewMarketDepthCardViewModel
    {
        get => _symbolOverviewMarketDepthCardViewModel;
        private set
        {
            _symbolOverviewMarketDepthCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewMarketDepthCardViewModel));
        }
    }

    public ISymbolOverviewPriceAlertCardViewModel SymbolOverviewPriceAlertCardViewModel
    {
        get => _symbolOverviewPriceAlertCardViewModel;
        private set
        {
            _symbolOverviewPriceAlertCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewPriceAlertCardViewModel));
        }
    }

    /// <summary>
    /// The task body is `StartInitCards`, which only schedules the work on the dispatcher and does
    /// not await it. This task can therefore finish before any card exists.
    /// </summary>
    public Task Initialization { get; }

    public override string AnalyticScreenId => "SymbolOverview";
    public override string Title => MobileStrings.Overview;

    /// <summary>
    /// Reads through to the provider on every access, so this class keeps no copy of the items.
    /// </summary>
    public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection =>
        _tabToolbarItemsProvider.TabToolbarItemViewModelCollection;

    public ISymbolOverviewChartCardViewModel SymbolOverviewChartCardViewModel
    {
        get => _symbolOverviewChartCardViewModel;
        private set
        {
            _symbolOverviewChartCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewChartCardViewModel));
        }
    }

    public ISymbolOverviewSentimentsCardViewModel SymbolOverviewSentimentsCardViewModel
    {
        get => _symbolOverviewSentimentsCardViewModel;
        private set
        {
            _symbolOverviewSentimentsCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewSentimentsCardViewModel));
        }
    }

    public ISymbolOverviewNewsCardViewModel SymbolOverviewNewsCardViewModel
    {
        get => _symbolOverviewNewsCardViewModel;
        private set
        {
            _symbolOverviewNewsCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewNewsCardViewModel));
        }
    }

    public ISymbolOverviewSymbolDescriptionCardViewModel SymbolOverviewSymbolDescriptionCardViewModel
    {
        get => _symbolOverviewSymbolDescriptionCardViewModel;
        private set
        {
            _symbolOverviewSymbolDescriptionCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewSymbolDescriptionCardViewModel));
        }
    }

    public ISymbolOverviewAutochartistsCardViewModel SymbolOverviewAutochartistsCardViewModel
    {
        get => _symbolOverviewAutochartistsCardViewModel;
        private set
        {
            _symbolOverviewAutochartistsCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewAutochartistsCardViewModel));
        }
    }

    public ISymbolOverviewDetailsCardViewModel SymbolOverviewDetailsCardViewModel
    {
        get => _symbolOverviewDetailsCardViewModel;
        private set
        {
            _symbolOverviewDetailsCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewDetailsCardViewModel));
        }
    }

    public ISymbolOverviewTradeStatisticsCardViewModel SymbolOverviewTradeStatisticsCardViewModel
    {
        get => _symbolOverviewTradeStatisticsCardViewModel;
        private set
        {
            _symbolOverviewTradeStatisticsCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewTradeStatisticsCardViewModel));
        }
    }

    public ISymbolOverviewMarketHoursCardViewModel SymbolOverviewMarketHoursCardViewModel
    {
        get => _symbolOverviewMarketHoursCardViewModel;
        private set
        {
            _symbolOverviewMarketHoursCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewMarketHoursCardViewModel));
        }
    }

    public ISymbolOverviewLeverageCardViewModel SymbolOverviewLeverageCardViewModel
    {
        get => _symbolOverviewLeverageCardViewModel;
        private set
        {
            _symbolOverviewLeverageCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewLeverageCardViewModel));
        }
    }

    public ISymbolOverviewPluginsCardViewModel SymbolOverviewPluginsCardViewModel
    {
        get => _symbolOverviewPluginsCardViewModel;
        private set
        {
            _symbolOverviewPluginsCardViewModel = value;
            RaisePropertyChanged(nameof(SymbolOverviewPluginsCardViewModel));
        }
    }

    /// <summary>
    /// Declared abstract, so each derived tab decides what to start or stop when it is activated or
    /// deactivated.
    /// </summary>
    public abstract void OnActivated();

    public abstract void OnDeactivated();

    public IActionButtonViewModel ActionButtonViewModel { get; }

    /// <summary>
    /// Runs on the main-thread dispatcher. It waits for the chart repository first, because the
    /// chart card factory reads `_chartRepository.LocalChartContext`. If the tab is closed while
    /// the repository is loading, `Dispose` runs while every card is still null. After the await,
    /// the flag check then returns without creating cards that nothing would ever dispose.
    /// </summary>
    private async Task InitializeCards()
    {
        // The wait uses no cancellation token, so disposal does not end it early. The
        // `_isDisposed` check right after it is what stops the work.
        await _chartRepository.ReadyAsync(PublicCancellationToken.None);
        if (_isDisposed)
            return;
        // Times the whole batch. Each card inside `CreateCards` also gets its own named
        // measurement.
        using (SystemTrace.Measure())
            CreateCards();
    }

    /// <summary>
    /// Each `??=` builds a card only if its property is still null, so a second call or a card a
    /// subclass set beforehand is left as it is. Cards are created, and their PropertyChanged
    /// events raised, in the order written below.
    /// </summary>
    protected virtual void CreateCards()
    {
        // This is the only card that gets the chart context. That is why `InitializeCards` waits
        // for the repository before calling this method.
        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewChartCardViewModel)}"))
            SymbolOverviewChartCardViewModel ??= _symbolOverviewChartCardViewModelFactory.Invoke(_chartRepository.LocalChartContext, SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewSentimentsCardViewModel)}"))
            SymbolOverviewSentimentsCardViewModel ??= _symbolOverviewSentimentsCardViewModelFactory.Invoke(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewMarketDepthCardViewModel)}"))
            SymbolOverviewMarketDepthCardViewModel ??= _symbolOverviewMarketDepthCardViewModelFactory.Invoke(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewNewsCardViewModel)}"))
            SymbolOverviewNewsCardViewModel ??= _symbolOverviewNewsCardViewModelFactory.Invoke(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewAutochartistsCardViewModel)}"))
            SymbolOverviewAutochartistsCardViewModel ??= _symbolOverviewAutochartistsCardViewModelFactory.Invoke(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewDetailsCardViewModel)}"))
            SymbolOverviewDetailsCardViewModel ??= _symbolOverviewDetailsCardViewModelFactory.Invoke(SymbolContext);

        // Trade statistics, market hours, leverage and plugins come from factory interfaces
        // through `Create`. The other cards come from `Func` delegates through `Invoke`.
        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewTradeStatisticsCardViewModel)}"))
            SymbolOverviewTradeStatisticsCardViewModel ??= _symbolOverviewTradeStatisticsCardViewModelFactory.Create(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewMarketHoursCardViewModel)}"))
            SymbolOverviewMarketHoursCardViewModel ??= _symbolOverviewMarketHoursCardViewModelFactory.Create(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewLeverageCardViewModel)}"))
            SymbolOverviewLeverageCardViewModel ??= _symbolOverviewLeverageCardViewModelFactory.Create(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewPriceAlertCardViewModel)}"))
            SymbolOverviewPriceAlertCardViewModel ??= _symbolOverviewPriceAlertCardViewModelFactory.Invoke(SymbolContext);

        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewSymbolDescriptionCardViewModel)}"))
            SymbolOverviewSymbolDescriptionCardViewModel ??= _symbolOverviewSymbolDescriptionCardViewModelFactory.Invoke(SymbolContext);

        // The plugins card is the only one that also gets `_pluginId`, which may be null.
        using (SystemTrace.Measure(() => $"Resolve {nameof(ISymbolOverviewPluginsCardViewModel)}"))
            SymbolOverviewPluginsCardViewModel ??= _symbolOverviewPluginsCardViewModelFactory.Create(SymbolContext, _pluginId);
    }

    /// <summary>
    /// Body of the `Initialization` task. Dispatching means card creation and the PropertyChanged
    /// events happen through the main-thread dispatcher rather than on the task's thread. The
    /// operation name passed along is this method's name. Whatever `ExecuteAsync` returns is not
    /// awaited here.
    /// </summary>
    private void StartInitCards()
    {
        _mainThreadDispatcher.ExecuteAsync(() => InitializeCards(), nameof(StartInitCards),
            cancellationToken: PublicCancellationToken.None);
    }

    /// <summary>
    /// The flag is set first, so an `InitializeCards` still waiting on the repository returns
    /// without building cards. The null-conditional calls skip cards that were never built: for
    /// example, all twelve are skipped if disposal happens before initialization. Toolbar provider
    /// and action button are disposed without checks because the constructor always sets them.
    /// `base.Dispose()` runs last.
    /// </summary>
    public override void Dispose()
    {
        _isDisposed = true;
        SymbolOverviewChartCardViewModel?.Dispose();
        SymbolOverviewAutochartistsCardViewModel?.Dispose();
        SymbolOverviewDetailsCardViewModel?.Dispose();
        SymbolOverviewMarketHoursCardViewModel?.Dispose();
        SymbolOverviewLeverageCardViewModel?.Dispose();
        SymbolOverviewNewsCardViewModel?.Dispose();
        SymbolOverviewSymbolDescriptionCardViewModel?.Dispose();
        SymbolOverviewTradeStatisticsCardViewModel?.Dispose();
        SymbolOverviewMarketDepthCardViewModel?.Dispose();
        SymbolOverviewSentimentsCardViewModel?.Dispose();
        SymbolOverviewPriceAlertCardViewModel?.Dispose();
        SymbolOverviewPluginsCardViewModel?.Dispose();

        // These two are owned by this view model because it created them in the constructor, so it
        // disposes them here.
        _tabToolbarItemsProvider.Dispose();
        ActionButtonViewModel.Dispose();

        base.Dispose();
    }
}
