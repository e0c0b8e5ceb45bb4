/*
 * Groups PluginsTradingConfirmationMemento instances in a dictionary keyed by a long per trader,
 * which starts empty. The map registers it through MapAsDictionary.
 * PluginsTradingConfirmationMementoMap, by contrast, holds plain booleans and goes through Map,
 * while the values here are nested mementos that have their own map.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class PluginsTradingConfirmationPerTraderMemento : IRootMemento
    {
        public Dictionary<long, PluginsTradingConfirmationMemento> PluginConfirmationsPerTrader { get; set; } = new Dictionary<long, PluginsTradingConfirmationMemento>();
    }

    public class PluginsTradingConfirmationPerTraderMementoMap : ClassMap<PluginsTradingConfirmationPerTraderMemento>
    {
        public PluginsTradingConfirmationPerTraderMementoMap()
        {
           MapAsDictionary(nameof(PluginsTradingConfirmationPerTraderMemento.PluginConfirmationsPerTrader),
                m => m.PluginConfirmationsPerTrader,
                (m, value) => m.PluginConfirmationsPerTrader = value);
        }
    }
}
