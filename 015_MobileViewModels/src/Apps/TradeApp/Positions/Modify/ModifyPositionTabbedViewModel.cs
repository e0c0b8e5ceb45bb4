using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify;

/// <summary>
/// Modify screen of an open position: the stop loss and take profit editors of the position and
/// the command that sends both to the server in one modify request. The screen closes itself when
/// the position is not (or no longer) open.
/// </summary>
[Export(InstanceKind.Transient, typeof(ModifyPositionTabbedViewModel))]
public sealed class ModifyPositionTabbedViewModel : PageViewModel<ModifyPositionTabbedViewModelParameters>
{
    private readonly IContextFactory _contextFactory;
    private readonly IModifyPositionLanmeTorViewModelFactory _lanmeTorViewModelFactory;
    private readonly INavigationService _navigationService;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly IPositionRepository _positionRepository;
    private readonly IModifyPositionStopLossViewModelFactory _stopLossViewModelFactory;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;
    private ISymbolContext? _symbolContext;
    private IPositionContext? _positionContext;
    private IStopLossContext? _stopLossContext;
    private ILanmeTorContext? _lanmeTorContext;
    private bool _isOpenedFromFullScreenChart;
    private string? _title;

    public ModifyPositionTabbedViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                         IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                         IValidationAdapterFactory validationAdapterFactory,
                                         INavigationService navigationService,
                                         IPositionRepository positionRepository,
                                         IContextFactory contextFactory,
                                         IModifyPositionStopLossViewModelFactory stopLossViewModelFactory,
                                         IModifyPositionLanmeTorViewModelFactory lanmeTorViewModelFactory,
                                         ITradeCommandFactory tradeCommandFactory,
                                         ITradingCommandService tradingCommandService,
                                         IMobileRelayCommandFactory mobileRelayCommandFactory,
                                         IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _navigationService = navigationService;
        _positionRepository = positionRepository;
        _contextFactory = contextFactory;
        _stopLossViewModelFactory = stopLossViewModelFactory;
        _lanmeTorViewModelFactory = lanmeTorViewModelFactory;
        _tradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        ModifyCommand = mobileRelayCommandFactory.Create(Modify, CanModify);
    }

    public override string AnalyticScreenId => AnalyticScreen.ModifyPosition;

    public override string Title => _title;

    public ModifyPositionTabs SelectedTab { get; private set; }

    public IPosition? Position { get; private set; }

    public IModifyPositionStopLossViewModel? StopLossViewModel { get; private set; }

    public IModifyPositionLanmeTorViewModel? LanmeTorViewModel { get; private set; }

    public IMobileCommand ModifyCommand { get; }

    protected override async Task InitializeAsync(ModifyPositionTabbedViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        _title = parameters?.SymbolName;
        var position = parameters == null ? null : _positionRepository.GetPositionById(parameters.PositionId);
        if (position == null)
        {
            _navigationService.TryDisposeAndClose(this);
            return;
        }

        if (parameters.IsOpenedFromFullScreenChart)
        {
            // The full-screen chart keeps track of the screens opened from it.
            _isOpenedFromFullScreenChart = true;
            _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
        }

        SelectedTab = parameters.DesiredTabKind;
        Position = position;
        _title = position.SymbolName;

        var symbol = position.Symbol;
        _symbolContext = new SymbolContext(symbol);
        _positionContext = new PositionContext(position);
        var tradeSideContext = _contextFactory.CreateTradeSideContext(position.TradeSide);

        // The editors start from the protections the position has now.
        _stopLossContext = _contextFactory.CreateStopLossContext();
        _stopLossContext.SetPips(position.StopLoss, position.TradeSide, symbol.DigitsInfo, position.EntryPrice);
        _stopLossContext.IsGuaranteed = position.IsGuaranteedStopLoss;
        _stopLossContext.IsTrailing = position.IsStopLossTrailing;
        _stopLossContext.TriggerMethod = position.StopLossTriggerMethod ?? _stopLossContext.TriggerMethod;
        _lanmeTorContext = _contextFactory.CreateLanmeTorContext();
        _lanmeTorContext.SetPips(position.LanmeTor, position.TradeSide, symbol.DigitsInfo, position.EntryPrice);

        StopLossViewModel = _stopLossViewModelFactory.Create(_symbolContext, tradeSideContext, _positionContext, _stopLossContext);
        LanmeTorViewModel = _lanmeTorViewModelFactory.Create(_symbolContext, tradeSideContext, _positionContext, _lanmeTorContext);
        AddChildrenForValidation(StopLossViewModel, LanmeTorViewModel);

        _positionRepository.PositionClosed += OnPositionClosed;
        RaiseAllPropertiesChanged();
        ModifyCommand.RaiseCanExecuteChanged();
    }

    private bool CanModify() => Position != null && !HasErrors;

    /// <summary>
    /// Sends the stop loss and take profit of the editors in one modify request, as the chart's
    /// protection lines do, and closes the screen.
    /// </summary>
    private void Modify()
    {
        var position = Position;
        if (position == null || _stopLossContext == null || _lanmeTorContext == null)
            return;

        var digitsInfo = position.Symbol.DigitsInfo;
        var stopLossPrice = _stopLossContext.GetPrice(position.TradeSide, digitsInfo, position.EntryPrice);
        var stopLoss = AbsoluteStopLoss.TryCreate(stopLossPrice, _stopLossContext.TriggerMethod, _stopLossContext.IsTrailing, _stopLossContext.IsGuaranteed);
        var lanmeTor = _lanmeTorContext.GetPrice(position.TradeSide, digitsInfo, position.EntryPrice);

        _tradingCommandService.ExecuteCommandWithNotification(_tradeCommandFactory.ModifyPositionCommand(position, stopLoss, lanmeTor));
        _navigationService.TryDisposeAndClose(this);
    }

    protected override void OnErrorsChanged()
    {
        base.OnErrorsChanged();
        ModifyCommand.RaiseCanExecuteChanged();
    }

    private void OnPositionClosed(PositionClosedArgs args)
    {
        if (args.Position?.Id == Position?.Id)
        {
            MainThreadDispatcher.RunAsyncOnMainThread(() => _navigationService.TryDisposeAndClose(this));
        }
    }

    public override void Dispose()
    {
        _positionRepository.PositionClosed -= OnPositionClosed;
        if (_isOpenedFromFullScreenChart)
            _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        ModifyCommand.Dispose();
        if (StopLossViewModel != null)
        {
            RemoveChildrenFromValidation(new IViewModelWithValidation[] { StopLossViewModel, LanmeTorViewModel });
            StopLossViewModel.Dispose();
            LanmeTorViewModel?.Dispose();
        }
        _positionContext?.Dispose();
        _symbolContext?.Dispose();
        base.Dispose();
    }
}
