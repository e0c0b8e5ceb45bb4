/*
 * Holds favorite chart frame periods as an array of type-and-value mementos. A newly built
 * instance starts with a default list, and the class map below binds that array as a collection to
 * the mapper under the name "FavoritePeriods".
 */
using System;
using Core.Mapper.Configuration;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Chart;

public class FavoriteChartFramePeriodsMemento
{
    public FavoriteChartFramePeriodsMemento()
    {
        // Eleven default entries, used only when the memento is constructed here; assigning
        // through the FavoritePeriods setter, as the map and the persistence service do, replaces
        // the whole array.
        FavoritePeriods =
        [
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Second, ChartFramePeriodValue = 0 },
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Second, ChartFramePeriodValue = 6 },
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Second, ChartFramePeriodValue = 8 },
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Second, ChartFramePeriodValue = 11 },
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Minute, ChartFramePeriodValue = 1 },
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Minute, ChartFramePeriodValue = 1000 },
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Renko, ChartFramePeriodValue = 50},
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Renko, ChartFramePeriodValue = 100},
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Range, ChartFramePeriodValue = 1},
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Range, ChartFramePeriodValue = 10},
            new ChartFramePeriodMemento { ChartFramePeriodType = ChartFramePeriodType.Year, ChartFramePeriodValue = 0}
        ];
    }
    
    /// <summary>
    /// Always replaced as a whole and never edited in place; the persistence service rebuilds it
    /// with ToArray after each change.
    /// </summary>
    public ChartFramePeriodMemento[] FavoritePeriods { get; set; }
}

public class FavoriteChartFramePeriodsMementoMap : ClassMap<FavoriteChartFramePeriodsMemento>
{
    public FavoriteChartFramePeriodsMementoMap()
    {
        // The name string, together with the getter and setter lambdas, ties this map entry to the
        // FavoritePeriods property.
        MapAsCollection("FavoritePeriods", m => m.FavoritePeriods, (t, value) => t.FavoritePeriods = value);
    }
}
