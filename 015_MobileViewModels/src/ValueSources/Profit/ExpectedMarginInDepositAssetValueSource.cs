/*
 * Produces the expected buy and sell margin, in the deposit asset, for the current symbol and
 * size. Changes to symbol, size, stop loss, account info or the margin repository schedule a
 * recalculation through a deferred event with a 0.1 second delay. A recalculation clears the
 * value, validates the inputs, and then either asks the repository asynchronously for leverage
 * margin or, for limited-risk accounts, derives margin from the gross loss at the stop-loss
 * distance. In the combined strategy it needs both, and each side takes the larger one. Replies
 * for a symbol or size that is no longer current are dropped.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Listeners;
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trade;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed class ExpectedMarginInDepositAssetValueSource : AbstractValueSource<ExpectedMargin?>, 
    IValueSourcePerDependency<ExpectedMargin?>
{
    private readonly IDeferredEvent _deferredEvent;
    
    private readonly IExpectedMarginRepository _expectedMarginRepository;
    
    private readonly IProfitValuesFactory _profitValuesFactory;
    
    private readonly ISizeContext _sizeContext;
    
    private readonly IStopLossContext _stopLossContext;

    private readonly Mobile.Domain.Context.ISymbolContext _symbolContext;
    
    private readonly Mobile.Domain.Account.ITradingAccountInfoRepository _tradingAccountInfoRepository;
    
    private readonly UpdatedEventListener _updatedEventListener;
    
    private ExpectedMargin? _leverageMargin;
    
    private IValueSourcePerDependency<decimal?> _profitInDepositAsset;
    
    private Size _size;
    
    private ExpectedMargin? _value;
    
    /// <summary>
    /// This is set when the first recalculation runs. Until then, each read of Value schedules a
    /// recalculation.
    /// </summary>
    private bool _wasValueRequested;

    public ExpectedMarginInDepositAssetValueSource(
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        ISymbolContext symbolContext,
        ISizeContext sizeContext,
        IExpectedMarginRepository expectedMarginRepository,
        IDeferredEventsFactory deferredEventFactory,
        IStopLossContext stopLossContext,
        IProfitValuesFactory profitValuesFactory)
    {
        _symbolContext = symbolContext;
        _sizeContext = sizeContext;
        _expectedMarginRepository = expectedMarginRepository;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _stopLossContext = stopLossContext;
        _profitValuesFactory = profitValuesFactory;
        
        // Change notifications go through this deferred event instead of recalculating at once, so
        // several notifications in quick succession can lead to one RecalculateValue on the main
        // timer.
        _deferredEvent = deferredEventFactory.Create(
            0.1.Seconds(),
            timerMechanism: TimerMechanism.Main);
        _deferredEvent.Raised += RecalculateValue;

        _expectedMarginRepository.ExpectedMarginsChanged += ScheduleRecalculateValue;
        _symbolContext.ValueChanged += ScheduleRecalculateValue;
        _sizeContext.ValueChanged += ScheduleRecalculateValue;
        _updatedEventListener = new UpdatedEventListener(ScheduleRecalculateValue);

        _stopLossContext.IsEnabledChanged += OnStopLossChanged;
        _stopLossContext.PipsValueChanged += OnStopLossChanged;
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(_updatedEventListener, true);
    }

    /// <summary>
    /// This is true only for limited-risk accounts whose strategy is StopLoss or Combined, the two
    /// modes in which margin depends on the stop-loss distance.
    /// </summary>
    private bool IsStopLossValueNeeded =>
        _tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk &&
        (_tradingAccountInfoRepository.TradingAccountInfo.LimitedRiskMarginCalculationStrategy ==
            LimitedRiskMarginCalculationStrategy.StopLoss ||
         _tradingAccountInfoRepository.TradingAccountInfo.LimitedRiskMarginCalculationStrategy ==
             LimitedRiskMarginCalculationStrategy.Combined);

    public override ExpectedMargin? Value => GetValue();

    private void SetValue(ExpectedMargin? expectedMargin)
    {
        // An equal value, including null replacing null, does not invalidate, so listeners hear
        // only about real changes.
        if (_value.Equals(expectedMargin))
        {
            return;
        }
        
        _value = expectedMargin;
        Invalidate();
    }
    
    private void RecalculateValue()
    {
        // Clearing first means consumers see null, not a stale margin, while a new result is
        // pending or when validation fails.
        _wasValueRequested = true;
        SetValue(null);
        
        var symbol = _symbolContext.Value;
        var size = _sizeContext.Value;
        
        if (!ValidateValues(symbol, size))
        {
            return;
        }
        
        CalculateValues(symbol, size);
    }
    
    private bool ValidateValues(Mobile.Domain.Symbols.ISymbol symbol, Size size)
    {
        if (!_expectedMarginRepository.IsReady || symbol == null || size == null)
        {
            return false;
        }
        
        // Limited-risk modes need a stop loss, so with it disabled the margin stays null.
        if (IsStopLossValueNeeded && !_stopLossContext.IsEnabled)
        {
            return false;
        }
        
        // A zero lot size is accepted only for unit-based sizes. Any other zero-lot size is logged
        // and rejected.
        if (size.LotSize == 0m && size.Kind != DomainSizeKind.Units)
        {
            _logger.DevError(
                string.Concat("CTXM-13528 Lot size should not be zero. Symbol name: ",
                    _symbolContext.Value.Name));
            return false;
        }
        
        // A size above the symbol's maximum quantity gives no margin.
        if (size.Quantity > symbol.VolumeConstraints.MaxQuantity)
        {
            return false;
        }
        
        return true;
    }
    
    private void CalculateValues(Mobile.Domain.Symbols.ISymbol symbol, Size size)
    {
        // GetActualMargin reads _size. Resetting _leverageMargin stops Combined mode from pairing
        // an earlier leverage margin with the new loss.
        _size = size;
        _leverageMargin = null;
        
        if (IsStopLossValueNeeded)
        {
            // The loss source is rebuilt for the current symbol, size and stop-loss pips before
            // any margin is derived from it.
            InvalidateProfitInDepositAssetValueSource(symbol);

            // Pure StopLoss mode uses the loss alone and skips the repository. Combined mode falls
            // through to fetch the leverage margin as well.
            if (_tradingAccountInfoRepository.TradingAccountInfo.LimitedRiskMarginCalculationStrategy
                == LimitedRiskMarginCalculationStrategy.StopLoss)
            {
                SetValue(GetActualMargin());
                return;
            }
        }
        
        // The symbol and size are captured so that OnMarginsReceived can tell whether they are
        // still current when the reply arrives.
        _expectedMarginRepository.GetExpectedMarginAsync(symbol, size).OnSuccess(result => OnMarginsReceived(result, symbol, size));
    }
    
    /// <summary>
    /// Outside limited-risk modes, or when no margin came back, the repository value is used as is.
    /// Otherwise it is stored as the leverage margin and merged by GetActualMargin.
    /// </summary>
    private ExpectedMargin? UpdateMargin(ExpectedMargin? leverageMargin)
    {
        if (!IsStopLossValueNeeded || !leverageMargin.HasValue)
        {
            return leverageMargin;
        }
        
        _leverageMargin = leverageMargin;
        return GetActualMargin();
    }
    
    /// <summary>
    /// The previous source is unsubscribed and disposed before it is replaced, so it stops feeding
    /// OnProfitInDepositAssetInvalidated. The method needs _size to be set first, as
    /// CalculateValues does.
    /// </summary>
    private void InvalidateProfitInDepositAssetValueSource(Mobile.Domain.Symbols.ISymbol symbol)
    {
        if (_profitInDepositAsset is not null)
        {
            _profitInDepositAsset.Invalidated -= OnProfitInDepositAssetInvalidated;
            _profitInDepositAsset.Dispose();
        }
        
        var stopLossPipsValue = _stopLossContext.PipsValue;
        _profitInDepositAsset = _profitValuesFactory.GrossProfitInDepositAsset(symbol, _size.NotNull(), stopLossPipsValue);
        _profitInDepositAsset.Invalidated += OnProfitInDepositAssetInvalidated;
    }
    
    /// <summary>
    /// Both sides start from the absolute gross loss. For example, a loss of -120 gives buy 120 and
    /// sell 120. In Combined mode, with leverage margins of 150 buy and 90 sell, the result is 150
    /// and 120. The value is null while the loss is unknown and, in Combined mode, until the
    /// leverage margin has arrived.
    /// </summary>
    private ExpectedMargin? GetActualMargin()
    {
        var grossLoss = _profitInDepositAsset?.Value;
        
        if (!grossLoss.HasValue)
        {
            return null;
        }
        
        var buyMargin = Math.Abs(grossLoss.Value);
        var sellMargin = Math.Abs(grossLoss.Value);
        
        if (_tradingAccountInfoRepository.TradingAccountInfo.LimitedRiskMarginCalculationStrategy
            == LimitedRiskMarginCalculationStrategy.Combined)
        {
            if (!_leverageMargin.HasValue)
            {
                return null;
            }
            
            buyMargin = Math.Max(buyMargin, _leverageMargin.Value.BuyMargin);
            sellMargin = Math.Max(sellMargin, _leverageMargin.Value.SellMargin);
        }
        
        return new ExpectedMargin(_size.NotNull(), buyMargin, sellMargin);
    }

    /// <summary>
    /// When the loss source changes on its own, the margin is derived again from it and the stored
    /// leverage margin, without a new repository request.
    /// </summary>
    private void OnProfitInDepositAssetInvalidated()
    {
        SetValue(GetActualMargin());
    }
    
    private void ScheduleRecalculateValue()
    {
        _deferredEvent.RaiseIfNeeded();
    }
    
    private void OnMarginsReceived(GetExpectedMarginResult result, Mobile.Domain.Symbols.ISymbol symbol, Size size)
    {
        var actualSymbol = _symbolContext.Value;
        var actualSize = _sizeContext.Value;
        
        // A reply for a symbol or size that has since changed is ignored, because the change has
        // already scheduled a newer recalculation.
        if (actualSymbol == symbol && actualSize == size)
        {
            var details = UpdateMargin(result.ExpectedMargin);
            SetValue(details);
        }
    }
    
    private ExpectedMargin? GetValue()
    {
        if (!_wasValueRequested)
        {
            ScheduleRecalculateValue();
        }
        
        return _value;
    }
    
    private void OnStopLossChanged()
    {
        ScheduleRecalculateValue();
    }
    
    /// <summary>
    /// Every subscription made in the constructor is removed, and the owned loss source and
    /// deferred event are disposed.
    /// </summary>
    public void Dispose()
    {
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(_updatedEventListener);
        _stopLossContext.IsEnabledChanged -= OnStopLossChanged;
        _stopLossContext.PipsValueChanged -= OnStopLossChanged;
        
        if (_profitInDepositAsset is not null)
        {
            _profitInDepositAsset.Invalidated -= OnProfitInDepositAssetInvalidated;
            _profitInDepositAsset.Dispose();
            _profitInDepositAsset = null;
        }
        
        _deferredEvent.Raised -= RecalculateValue;
        _expectedMarginRepository.ExpectedMarginsChanged -= ScheduleRecalculateValue;
        _symbolContext.ValueChanged -= ScheduleRecalculateValue;
        _sizeContext.ValueChanged -= ScheduleRecalculateValue;
        _deferredEvent.Dispose();
    }
    
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ExpectedMarginInDepositAssetValueSource));
}
