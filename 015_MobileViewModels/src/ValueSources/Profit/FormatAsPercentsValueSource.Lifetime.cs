/*
 * Ties a percent formatting source to the nullable decimal source it wraps, so that each
 * invalidation of the inner source invalidates this source too. On disposal this source
 * unsubscribes and disposes the inner source before the base cleanup runs.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public partial class FormatAsPercentsValueSource
{
    /// <summary>
    /// Takes ownership of <paramref name="percentsValueSource"/>; the text follows it.
    /// </summary>
    public FormatAsPercentsValueSource(IValueSourcePerDependency<decimal?> percentsValueSource)
    {
        _percentsValueSource = percentsValueSource;
        _percentsValueSource.Invalidated += OnPercentsInvalidated;
    }

    private void OnPercentsInvalidated()
    {
        Invalidate();
    }

    public override void Dispose()
    {
        // The handler is removed before the inner source is disposed, so no invalidation reaches
        // this object during teardown.
        _percentsValueSource.Invalidated -= OnPercentsInvalidated;
        _percentsValueSource.Dispose();
        base.Dispose();
    }
}
