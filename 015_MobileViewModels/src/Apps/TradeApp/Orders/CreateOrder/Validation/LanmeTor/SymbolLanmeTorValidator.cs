/*
 * Validates a pips value for a protection field with three checks in a fixed order: the pips
 * range, then the point size, then the minimum distance. The first message found is returned. A
 * disabled field is never validated. The minimum distance comes from a value source that this
 * class creates and disposes.
 */
using System;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public class SymbolLanmeTorValidator : ISymbolLanmeTorValidator
{
    private readonly IMinLanmeTorPipsValueValidator _minLanmeTorPipsValueValidator;
    private readonly ILanmeTorPipsRangeValidator _pipsRangeValidator;
    private readonly IPointSizeValidator _pointSizeValidator;
    private readonly IValueSourcePerDependency<decimal?> _lanmeTorPriceDistanceValueSource;

    public SymbolLanmeTorValidator(IMinLanmeTorPipsValueValidator minLanmeTorPipsValueValidator,
        ILanmeTorPipsRangeValidator pipsRangeValidator,
        IPointSizeValidator pointSizeValidator,
        Func<IValueSourcePerDependency<decimal?>> lanmeTorPriceDistanceValueSourceFactory)
    {
        _minLanmeTorPipsValueValidator = minLanmeTorPipsValueValidator;
        _pipsRangeValidator = pipsRangeValidator;
        _pointSizeValidator = pointSizeValidator;
        // The factory is called here, so each validator has its own distance value source and must
        // dispose it.
        _lanmeTorPriceDistanceValueSource = lanmeTorPriceDistanceValueSourceFactory();
    }

    public string? Validate(bool isEnabled, decimal pipsValue)
    {
        if (!isEnabled)
        {
            return null;
        }

        // Range errors take precedence; later checks run only when this returns null or empty.
        var stopLossPipsErrorMessage = _pipsRangeValidator.GetErrorFor(pipsValue);
        // An empty string counts as no error, the same as null.
        if (!string.IsNullOrEmpty(stopLossPipsErrorMessage))
        {
            return stopLossPipsErrorMessage;
        }

        if (_pointSizeValidator.HasError(pipsValue))
        {
            return _pointSizeValidator.ErrorMessage;
        }

        // The current minimum distance is read both to test the value and to build the message.
        if (_minLanmeTorPipsValueValidator.HasError(pipsValue, _lanmeTorPriceDistanceValueSource.Value))
        {
            return _minLanmeTorPipsValueValidator.GetErrorMessage(_lanmeTorPriceDistanceValueSource.Value);
        }

        return null;
    }

    public void Dispose()
    {
        _lanmeTorPriceDistanceValueSource.Dispose();
    }
}
