using System;
using System.Globalization;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Orders;
using Mobile.ViewModels.ValueSources.Profit;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.Protections;

/// <summary>
/// Editor of one protection (stop loss or take profit) of an open position. IsEnabled and the pips
/// are kept in the protection context; the price is the position's entry price moved by those pips.
/// The profit at the protection, its share of the balance and the distance from the current quote
/// follow the pips and the position.
/// </summary>
public abstract class ModifyPositionProtectionViewModel : ViewModelWithValidation, IModifyPositionProtectionViewModel
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IOrderValuesFactory _orderValuesFactory;
    private readonly IPipsDefaultValueService _pipsDefaultValueService;
    private readonly IPositionContext _positionContext;
    private readonly IProtectionContext _protectionContext;
    private readonly ISymbolContext _symbolContext;
    private readonly IThreadSafeValueSourceViewModelFactory _threadSafeValueSourceViewModelFactory;
    private bool _isDisposed;

    protected ModifyPositionProtectionViewModel(IAbstractValidator validator,
        IPositionContext positionContext,
        ISymbolContext symbolContext,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        IProfitValuesFactory profitValuesFactory,
        IOrderValuesFactory orderValuesFactory,
        IPipsCalculationService pipsCalculationService,
        IPipsDefaultValueService pipsDefaultValueService,
        IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
        IProtectionContext protectionContext,
        IValidationAdapterFactory validationAdapterFactory,
        IMainThreadDispatcher mainThreadDispatcher)
        : base(validator, validationAdapterFactory)
    {
        _positionContext = positionContext;
        _symbolContext = symbolContext;
        _orderValuesFactory = orderValuesFactory;
        _pipsDefaultValueService = pipsDefaultValueService;
        _threadSafeValueSourceViewModelFactory = threadSafeValueSourceViewModelFactory;
        _protectionContext = protectionContext;
        _mainThreadDispatcher = mainThreadDispatcher;
        PipsCalculationService = pipsCalculationService;

        DigitsInfoViewModel = threadSafeValueSourceViewModelFactory.Create(digitsInfoValueSourceFactory(symbolContext));

        Profit = threadSafeValueSourceViewModelFactory.Create(
            new PositionProtectionPipsValueSource<decimal?, string>(positionContext, protectionContext,
                profitValuesFactory.GrossProfitInDepositAsset,
                FormatProfit));

        BalancePercent = threadSafeValueSourceViewModelFactory.Create(
            new PositionProtectionPipsValueSource<decimal?, decimal?>(positionContext, protectionContext,
                profitValuesFactory.GrossProfitInBalancePercentage,
                value => value));

        // Queued, not called here: a subclass's trigger method (the stop loss's picker) exists only
        // once its own constructor has run.
        mainThreadDispatcher.RunAsyncOnMainThread(() =>
        {
            if (!_isDisposed)
                InitializeEstimatedDistance();
        });

        _protectionContext.IsEnabledChanged += OnIsEnabledChanged;
        _protectionContext.PipsValueChanged += OnPipsValueChanged;
        _positionContext.ValueChanged += OnPositionChanged;
        _positionContext.PositionUpdated += OnPositionChanged;
    }

    protected IPipsCalculationService PipsCalculationService { get; }

    protected IPosition Position => _positionContext.Value;

    /// <summary>
    /// The side whose quote the protection order triggers on. A take profit uses the plain trade
    /// method; the stop loss overrides this with the chosen one.
    /// </summary>
    protected virtual OrderTriggerMethod OrderTriggerMethod => OrderTriggerMethod.Trade;

    public bool IsEnabled
    {
        get => _protectionContext.IsEnabled;
        set => _protectionContext.IsEnabled = value;
    }

    public decimal PipsValue
    {
        get => _protectionContext.PipsValue;
        set => _protectionContext.PipsValue = value;
    }

    /// <summary>
    /// The protection's price: the entry price moved by the pips, on the position's side. Setting
    /// it stores the matching pips.
    /// </summary>
    public decimal Price
    {
        get
        {
            var position = Position;
            var digitsInfo = DigitsInfoViewModel.Value;
            if (position == null || digitsInfo == null)
                return 0m;

            return _protectionContext.GetPrice(position.TradeSide, digitsInfo, position.EntryPrice) ?? 0m;
        }
        set
        {
            var position = Position;
            var digitsInfo = DigitsInfoViewModel.Value;
            if (position == null || digitsInfo == null)
                return;

            _protectionContext.SetPips(value, position.TradeSide, digitsInfo, position.EntryPrice);
        }
    }

    public virtual decimal? MaxPipsValue => null;

    public virtual decimal? MinPipsValue => null;

    /// <summary>
    /// The pips offered when the protection is switched on, derived from the position's current
    /// profit in pips.
    /// </summary>
    public decimal PipsDefaultValue => _pipsDefaultValueService.GetDefaultValueForModify(Position?.Pips);

    public IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    public IThreadSafeValueSourceViewModel<decimal?> BalancePercent { get; }

    public IThreadSafeValueSourceViewModel<string> Profit { get; }

    public IThreadSafeValueSourceViewModel<decimal?> EstimatedDistance { get; private set; }

    private static string FormatProfit(decimal? profit)
    {
        return profit?.ToString("0.00", CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Recreates the distance between the protection's price and the quote its order triggers on.
    /// The protection of a buy position is a sell order and the other way round.
    /// </summary>
    protected void InitializeEstimatedDistance()
    {
        var previous = EstimatedDistance;
        var position = Position;
        var symbol = _symbolContext.Value ?? position?.Symbol;

        IValueSourcePerDependency<decimal?> distance = position == null || symbol == null
            ? new ConstantValueSource<decimal?>(null)
            : _orderValuesFactory.CreateCurrentDistanceValue(symbol, position.TradeSide.Invert(), Price, OrderTriggerMethod);
        EstimatedDistance = _threadSafeValueSourceViewModelFactory.Create(distance);
        RaisePropertyChanged(nameof(EstimatedDistance));

        previous?.Dispose();
    }

    /// <summary>
    /// Runs on the main thread after the position was replaced or updated.
    /// </summary>
    protected virtual void PositionChanged()
    {
        RaisePropertyChanged(nameof(Price));
        RaisePropertyChanged(nameof(PipsDefaultValue));
        InitializeEstimatedDistance();
    }

    private void OnPositionChanged()
    {
        _mainThreadDispatcher.TryExecuteSyncOrSchedule(() =>
        {
            if (!_isDisposed)
                PositionChanged();
        }, nameof(OnPositionChanged));
    }

    private void OnIsEnabledChanged()
    {
        RaisePropertyChanged(nameof(IsEnabled));
    }

    private void OnPipsValueChanged()
    {
        RaisePropertyChanged(nameof(PipsValue));
        RaisePropertyChanged(nameof(Price));
        InitializeEstimatedDistance();
    }

    public override void Dispose()
    {
        _isDisposed = true;
        _protectionContext.IsEnabledChanged -= OnIsEnabledChanged;
        _protectionContext.PipsValueChanged -= OnPipsValueChanged;
        _positionContext.ValueChanged -= OnPositionChanged;
        _positionContext.PositionUpdated -= OnPositionChanged;

        EstimatedDistance?.Dispose();
        BalancePercent.Dispose();
        Profit.Dispose();
        DigitsInfoViewModel.Dispose();
        base.Dispose();
    }
}
