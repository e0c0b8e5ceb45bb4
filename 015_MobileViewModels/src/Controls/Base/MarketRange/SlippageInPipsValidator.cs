using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base.MarketRange;

/// <summary>
/// A stop-limit order's range: from 0 to 100 pips, a multiple of the symbol's point size, and, when the price is known,
/// no wider than the price itself.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ISlippageInPipsValidator))]
public sealed class SlippageInPipsValidator : ISlippageInPipsValidator
{
    private const decimal MaxRangeInPips = 100m;

    private readonly IPointSizeValidator _pointSizeValidator;

    public SlippageInPipsValidator(IPointSizeValidator pointSizeValidator)
    {
        _pointSizeValidator = pointSizeValidator;
    }

    public string? SlippageInPipsIsValid(decimal rangeInPips, decimal? price, DigitsInfo digitsInfo)
    {
        if (rangeInPips < 0 || rangeInPips > MaxRangeInPips || (price is { } value && rangeInPips * digitsInfo.PipSize >= value))
            return MobileStrings.PleaseSetAMarketRangeBetween0And100Pips;

        return _pointSizeValidator.HasError(rangeInPips) ? _pointSizeValidator.ErrorMessage : null;
    }
}
