/*
 * Defines the root memento that holds spark chart data keyed by string, along with its mapping,
 * which persists the whole dictionary under the key "SparkChartsPerSymbols".
 */
using System.Collections.Generic;
using Mobile.Domain.Persistence;
using Core.Mapper.Configuration;
using Core.Mapper;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class SparkChartsPerSymbolsMemento : IRootMemento
    {
        /// <summary>
        /// The dictionary starts empty, so a new memento never exposes null, and the internal
        /// setter is what the map below uses to assign loaded data.
        /// </summary>
        public Dictionary<string, SparkChartDataMemento> SparkChartsPerSymbols { get; internal set; } = new();
    }

    public class SparkChartsPerSymbolsMementoMap : ClassMap<SparkChartsPerSymbolsMemento>
    {
        public SparkChartsPerSymbolsMementoMap()
        {
            MapAsDictionary<Dictionary<string, SparkChartDataMemento>>(
                "SparkChartsPerSymbols",
                v => v.SparkChartsPerSymbols,
                (v, value) => v.SparkChartsPerSymbols = value
            );
        }
    }
}
