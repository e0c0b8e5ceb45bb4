/*
 * Turns the nullable GSL distance from another value source into a percentage string. While the
 * distance is null, it returns the localized N/A text instead. Invalidations from the inner source
 * are passed on, so the text is recomputed whenever the distance changes.
 */
using Core.Tools.Threading;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;

public class FormattedGslDistanceInPercentsValueSource : ValueSourcePerDependency<string?>
{
    private readonly IValueSourcePerDependency<decimal?> _gslDistanceValueSource;

    public FormattedGslDistanceInPercentsValueSource(IValueSourcePerDependency<decimal?> gslDistanceValueSource)
        : base(ThreadKind.Main)
    {
        _gslDistanceValueSource = gslDistanceValueSource;

        _gslDistanceValueSource.Invalidated += OnGslDistanceValueSourceInvalidated;
    }

    void OnGslDistanceValueSourceInvalidated()
    {
        Invalidate();
    }

    protected override string? CalculateValue()
    {
        return _gslDistanceValueSource.Value.HasValue
                   ? PercentFormatHelper.PercentToString(_gslDistanceValueSource.Value.Value)
                   : MobileStrings.NA;
    }

    public override void Dispose()
    {
        _gslDistanceValueSource.Invalidated -= OnGslDistanceValueSourceInvalidated;
        // This source owns the inner distance source and disposes it, so that inner source must
        // not be shared with another consumer.
        _gslDistanceValueSource.Dispose();

        base.Dispose();
    }
}
