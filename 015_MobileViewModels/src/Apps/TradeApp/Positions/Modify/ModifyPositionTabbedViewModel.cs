/*
 * Sets up the modify screen for one open position and tears it down when that position closes.
 * InitializeAsync looks up the position by id and closes the screen if it is missing. It then
 * registers with the full-screen chart service when asked, subscribes to closures and waits for
 * the chart repository. Next it builds the contexts, view models and tab provider and adds the
 * tabs. OnPositionClosed closes the screen when the closed position's id matches, and Dispose
 * undoes each step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify;

/// <summary>
/// Modify screen of an open position. Its tabs (size and side, stop loss and take profit, details, chart) come from
/// the tab provider, built from the contexts of the position this screen owns. The screen closes
/// itself when the position is not (or no longer) open.
/// </summary>
[Export(InstanceKind.Transient, typeof(ModifyPositionTabbedViewModel))]
public sealed class ModifyPositionTabbedViewModel : TabbedPageViewModel<ModifyPositionTabbedViewModelParameters, ModifyPositionTabs>
{
    /// <summary>
    /// Maps each tab kind to the type the base class gets through TabKindToViewModelTypeDictionary.
    /// Protect maps to an interface, while the other kinds map to concrete classes.
    /// </summary>
    private static readonly Dictionary<ModifyPositionTabs, Type> TabTypes = new()
    {
        [ModifyPositionTabs.Modify] = typeof(ModifyPositionModifyTabViewModel),
        [ModifyPositionTabs.Protect] = typeof(IModifyPositionProtectTabViewModel),
        [ModifyPositionTabs.Details] = typeof(ModifyPositionDetailsTabViewModel),
        [ModifyPositionTabs.Chart] = typeof(ModifyPositionChartTabViewModel),
    };

    private readonly IChartRepository _chartRepository;
    private readonly ICloseScreenServiceFactory _closeScreenServiceFactory;
    private readonly IContextFactory _contextFactory;
    private readonly INavigationService _navigationService;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly IPositionRepository _positionRepository;
    private readonly Func<ISymbolContext, ISymbolInfoContextViewModel> _symbolInfoContextViewModelFactory;
    private readonly IModifyPositionTabProviderFactory _tabProviderFactory;
    private readonly IPositionContextViewModelFactory _positionContextViewModelFactory;
    /// <summary>
    /// These stay null until InitializeAsync gets past the chart repository wait, so Dispose
    /// reaches them only through null-conditional calls.
    /// </summary>
    private ISymbolContext? _symbolContext;
    private IPositionContext? _positionContext;
    private ISymbolInfoContextViewModel? _symbolInfoContextViewModel;
    private IPositionContextViewModel? _positionContextViewModel;
    private IModifyPositionTabProvider? _tabProvider;
    /// <summary>
    /// Set before the closure handler is subscribed, so it is never null by the time
    /// OnPositionClosed compares ids.
    /// </summary>
    private long? _positionId;
    /// <summary>
    /// Records the opened notice so that Dispose sends the matching closed notice only when an
    /// opened notice was sent.
    /// </summary>
    private bool _isOpenedFromFullScreenChart;
    private string? _title;

    public ModifyPositionTabbedViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                         IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                         Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
                                         IScreenAnalyticService screenAnalyticService,
                                         ICurrentCultureService currentCultureService,
                                         IValidationAdapterFactory validationAdapterFactory,
                                         INavigationService navigationService,
                                         IPositionRepository positionRepository,
                                         IContextFactory contextFactory,
                                         IChartRepository chartRepository,
                                         ICloseScreenServiceFactory closeScreenServiceFactory,
                                         Func<ISymbolContext, ISymbolInfoContextViewModel> symbolInfoContextViewModelFactory,
                                         IModifyPositionTabProviderFactory tabProviderFactory,
                                         IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
                                         IPositionContextViewModelFactory positionContextViewModelFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, fluidOnBoardingRibbonViewModelFactory, screenAnalyticService, currentCultureService, validationAdapterFactory)
    {
        _navigationService = navigationService;
        _positionRepository = positionRepository;
        _contextFactory = contextFactory;
        _chartRepository = chartRepository;
        _closeScreenServiceFactory = closeScreenServiceFactory;
        _symbolInfoContextViewModelFactory = symbolInfoContextViewModelFactory;
        _tabProviderFactory = tabProviderFactory;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        _positionContextViewModelFactory = positionContextViewModelFactory;
    }

    public override string Title => _title;

    protected override Dictionary<ModifyPositionTabs, Type> TabKindToViewModelTypeDictionary => TabTypes;

    protected override async Task InitializeAsync(ModifyPositionTabbedViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        // This is a provisional title from the parameters; below it is replaced by the symbol name
        // of the position that was found.
        _title = parameters?.SymbolName;
        // Null parameters are treated like an unknown id: no position is found, so the screen
        // closes itself.
        var position = parameters == null ? null : _positionRepository.GetPositionById(parameters.PositionId);
        if (position == null)
        {
            // Nothing has been subscribed or created yet, so after this early return every step of
            // Dispose does nothing.
            _navigationService.TryDisposeAndClose(this);
            return;
        }

        if (parameters.IsOpenedFromFullScreenChart)
        {
            // The full-screen chart keeps track of the screens opened from it.
            _isOpenedFromFullScreenChart = true;
            _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
        }

        _positionId = position.Id;
        _title = position.SymbolName;
        // Subscribed before the chart repository wait, so a position that closes during that wait
        // still closes the screen.
        _positionRepository.PositionClosed += OnPositionClosed;

        // The chart tab draws on the local chart context, which exists once the repository is ready.
        await _chartRepository.ReadyAsync(cancellationToken).HandleCancellation();
        // A canceled token ends initialization before any context or tab exists, and the title
        // change is then never announced.
        if (cancellationToken.IsCanceled)
            return;

        // This screen owns everything created from here on, and Dispose releases it in reverse
        // order of creation.
        _symbolContext = new SymbolContext(position.Symbol);
        _positionContext = new PositionContext(position);
        _symbolInfoContextViewModel = _symbolInfoContextViewModelFactory(_symbolContext);
        // The close screen service is initialized with this screen and handed to the tab provider.
        // This class keeps no reference to it and never disposes it.
        var closeScreenService = _closeScreenServiceFactory.Create();
        closeScreenService.Initialize(this);
        // The modify tab starts from the position's size and side and shows its summary.
        _positionContextViewModel = _positionContextViewModelFactory.Create(_positionContext);
        // The size context starts at the position's current size with no default size group, and
        // the side context starts at its current side. The local chart context is read only after
        // the ready wait above.
        _tabProvider = _tabProviderFactory.Create(_contextFactory.CreateSizeContext(position.Size, DefaultOrderSizeGroup.None),
            _contextFactory.CreateTradeSideContext(position.TradeSide), closeScreenService, _positionContext,
            _symbolInfoContextViewModel, _symbolContext, _positionContextViewModel, _chartRepository.LocalChartContext);
        AddTabs(_tabProvider.Tabs);
        // Announced after the tabs are added, once the title holds the position's symbol name.
        RaisePropertyChanged(nameof(Title));
    }

    /// <summary>
    /// Only a closure whose position id equals this screen's id matters. A null position in the
    /// arguments gives a null id and never matches.
    /// </summary>
    private void OnPositionClosed(PositionClosedArgs args)
    {
        if (args.Position?.Id == _positionId)
        {
            // The close is posted to the main thread rather than run inside the event handler.
            MainThreadDispatcher.RunAsyncOnMainThread(() => _navigationService.TryDisposeAndClose(this));
        }
    }

    /// <summary>
    /// Works after any partial initialization: removing a handler that was never added does
    /// nothing, and each owned object is disposed only if it was created.
    /// </summary>
    public override void Dispose()
    {
        _positionRepository.PositionClosed -= OnPositionClosed;
        if (_isOpenedFromFullScreenChart)
            _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        _tabProvider?.Dispose();
        _positionContextViewModel?.Dispose();
        _symbolInfoContextViewModel?.Dispose();
        _positionContext?.Dispose();
        _symbolContext?.Dispose();
        base.Dispose();
    }
}
