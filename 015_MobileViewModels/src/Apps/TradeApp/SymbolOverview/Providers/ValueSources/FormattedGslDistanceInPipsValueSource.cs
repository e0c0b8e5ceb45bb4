/*
 * Turns the nullable GSL distance from another value source into a pip count for one symbol,
 * rendered as text. While the distance is null, it returns the localized N/A text instead.
 * Invalidations from the inner source are passed on, so the text follows every change of the
 * distance.
 */
using Core.Tools.Threading;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;

public class FormattedGslDistanceInPipsValueSource : ValueSourcePerDependency<string?>
{
    private readonly IValueSourcePerDependency<decimal?> _gslDistanceValueSource;
    private readonly IPointsToPipsConverter _pointsToPipsConverter;
    private readonly ISymbol _symbolModel;

    public FormattedGslDistanceInPipsValueSource(
        ISymbol symbolModel,
        IValueSourcePerDependency<decimal?> gslDistanceValueSource,
        IPointsToPipsConverter pointsToPipsConverter)
        : base(ThreadKind.Main)
    {
        _symbolModel = symbolModel;
        _gslDistanceValueSource = gslDistanceValueSource;
        _pointsToPipsConverter = pointsToPipsConverter;

        _gslDistanceValueSource.Invalidated += OnGslDistanceValueSourceInvalidated;
    }

    void OnGslDistanceValueSourceInvalidated()
    {
        Invalidate();
    }

    protected override string? CalculateValue()
    {
        if (!_gslDistanceValueSource.Value.HasValue) return MobileStrings.NA;

        var valueSourceValue = _gslDistanceValueSource.Value.Value;

        // The distance is treated as points and converted to pips using the symbol's digit
        // information; only the converted result is turned into text.
        return _pointsToPipsConverter.PointsToPips(_symbolModel.DigitsInfo, valueSourceValue)
                                     .ToString();
    }

    public override void Dispose()
    {
        _gslDistanceValueSource.Invalidated -= OnGslDistanceValueSourceInvalidated;
        // This source owns the inner distance source and disposes it along with itself.
        _gslDistanceValueSource.Dispose();

        base.Dispose();
    }
}
