/*
 * Validates the stop loss pips of an order ticket by chaining three validators and two live
 * minimum distance sources, and returns the first error message or null. The distance sources are
 * read only after the range and point size checks pass, and their Value is taken fresh on each
 * Validate call. The validator owns both distance sources and disposes them, but it leaves the
 * three validators to whoever supplied them.
 */
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Runs the checks in order: pips range, point size, then the minimum distance (the guaranteed one for a guaranteed
/// stop loss). The first failure is returned; a disabled stop loss never fails. Disposing disposes both distance sources.
/// </summary>
public sealed class SymbolStopLossValidator : ISymbolStopLossValidator
{
    private readonly IValueSourcePerDependency<decimal?> _guaranteedMinDistanceValueSource;
    private readonly IValueSourcePerDependency<decimal?> _minDistanceValueSource;
    private readonly IMinStopLossPipsValueValidator _minStopLossPipsValueValidator;
    private readonly IStopLossPipsRangeValidator _pipsRangeValidator;
    private readonly IPointSizeValidator _pointSizeValidator;

    public SymbolStopLossValidator(IMinStopLossPipsValueValidator minStopLossPipsValueValidator,
                                   IStopLossPipsRangeValidator pipsRangeValidator,
                                   IPointSizeValidator pointSizeValidator,
                                   IValueSourcePerDependency<decimal?> minDistanceValueSource,
                                   IValueSourcePerDependency<decimal?> guaranteedMinDistanceValueSource)
    {
        _minStopLossPipsValueValidator = minStopLossPipsValueValidator;
        _pipsRangeValidator = pipsRangeValidator;
        _pointSizeValidator = pointSizeValidator;
        _minDistanceValueSource = minDistanceValueSource;
        _guaranteedMinDistanceValueSource = guaranteedMinDistanceValueSource;
    }

    public string? Validate(bool isEnabled, decimal pipsValue, bool isGuaranteed)
    {
        if (!isEnabled)
            return null;

        var rangeError = _pipsRangeValidator.GetErrorFor(pipsValue);
        // IsNullOrEmpty treats an empty message as no error, so the chain moves on to the point
        // size check.
        if (!string.IsNullOrEmpty(rangeError))
            return rangeError;

        if (_pointSizeValidator.HasError(pipsValue))
            return _pointSizeValidator.ErrorMessage;

        // Both minimum distances are passed as their sources give them, possibly null, together
        // with isGuaranteed, so the min pips validator receives everything it needs to compare
        // against either distance.
        return _minStopLossPipsValueValidator.GetErrorOrNull(isGuaranteed, pipsValue, _guaranteedMinDistanceValueSource.Value,
                                                             _minDistanceValueSource.Value);
    }

    public void Dispose()
    {
        _minDistanceValueSource.Dispose();
        _guaranteedMinDistanceValueSource.Dispose();
    }
}
