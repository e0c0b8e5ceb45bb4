/*
 * Extends the pips-based protection with stop-loss options (trailing, guaranteed and the trigger
 * method). Each option raises its own change event only when its value actually changes.
 * CreateProtection builds the resulting IStopLoss from these options.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Context;

public sealed class StopLossContext : ProtectionContextBase, IStopLossContext
{
    private bool _isGuaranteed;
    private bool _isTrailing;
    private OrderTriggerMethod _triggerMethod;

    public StopLossContext(IPriceCalculationService priceCalculationService) : 
        base(priceCalculationService) =>
            _triggerMethod = OrderTriggerMethod.Trade;

    public bool IsTrailing
    {
        get => _isTrailing;
        set
        {
            if (_isTrailing == value)
                return;

            _isTrailing = value;
            IsTrailingChanged.Raise();
        }
    }

    public OrderTriggerMethod TriggerMethod
    {
        get => _triggerMethod;
        set
        {
            if (_triggerMethod == value)
                return;

            _triggerMethod = value;
            TriggerMethodChanged.Raise();
        }
    }

    public bool IsGuaranteed
    {
        get => _isGuaranteed;
        set
        {
            if (_isGuaranteed == value)
                return;

            _isGuaranteed = value;
            IsGuaranteedChanged.Raise();
        }
    }

    public event Action IsTrailingChanged;
    public event Action TriggerMethodChanged;
    public event Action IsGuaranteedChanged;

    /// <summary>
    /// Returns null while disabled; otherwise the pips distance goes through ToAbsDecimal before
    /// reaching RelativeStopLoss.TryCreate with the three option values, and the result is returned
    /// as it comes back.
    /// </summary>
    public IStopLoss CreateProtection() => !IsEnabled ? 
        null : RelativeStopLoss.TryCreate(PipsValue.ToAbsDecimal(), TriggerMethod, IsTrailing, IsGuaranteed);
}
