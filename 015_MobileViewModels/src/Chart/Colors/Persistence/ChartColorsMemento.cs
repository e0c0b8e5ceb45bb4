/*
 * Holds one theme's saved chart color overrides keyed by color parameter, and registers a class
 * map so the mapper reads and writes that dictionary under the name "ChartColors".
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Chart;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

public class ChartColorsMemento : IRootMemento, IStorableMemento
{
    public Dictionary<ChartColorParameter, ColorMemento> ChartColors { get; internal set; } = [];
}

internal class ChartColorsMementoMap : ClassMap<ChartColorsMemento>
{
    public ChartColorsMementoMap()
    {
        MapAsDictionary( "ChartColors",
                         t => t.ChartColors,
                         ( t, value ) => t.ChartColors = value );
    }
}
