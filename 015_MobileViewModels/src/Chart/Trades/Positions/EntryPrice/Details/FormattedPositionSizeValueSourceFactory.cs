/*
 * Container-exported factory that wraps a position in a FormattedPositionSizeValueSource. It
 * passes on its injected size formatting factory so each source can build its own inner per-size
 * source.
 */
using Core.Container;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

[Export(InstanceKind.Default, typeof(IFormattedPositionSizeValueSourceFactory))]
public class FormattedPositionSizeValueSourceFactory : IFormattedPositionSizeValueSourceFactory
{
    private readonly IFormattedSizeValueSourceFactory _formattedSizeValueSourceFactory;

    public FormattedPositionSizeValueSourceFactory(IFormattedSizeValueSourceFactory formattedSizeValueSourceFactory)
    {
        _formattedSizeValueSourceFactory = formattedSizeValueSourceFactory;
    }

    public IValueSourcePerDependency<string> Create(IPosition position)
    {
        return new FormattedPositionSizeValueSource(position, _formattedSizeValueSourceFactory);
    }
}
