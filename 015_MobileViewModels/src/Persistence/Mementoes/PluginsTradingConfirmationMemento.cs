/*
 * Stores a confirmation flag for each plugin, keyed by a long identifier, in a dictionary that
 * starts empty. The whole dictionary is registered through plain Map as a single value under its
 * property name.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class PluginsTradingConfirmationMemento : IRootMemento
    {
        public Dictionary<long, bool> PluginConfirmations { get; set; } = new Dictionary<long, bool>();
    }

    public class PluginsTradingConfirmationMementoMap : ClassMap<PluginsTradingConfirmationMemento>
    {
        public PluginsTradingConfirmationMementoMap()
        {
            Map(nameof(PluginsTradingConfirmationMemento.PluginConfirmations),
                m => m.PluginConfirmations,
                (m, value) => m.PluginConfirmations = value);
        }
    }
}
