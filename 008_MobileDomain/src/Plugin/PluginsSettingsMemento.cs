/*
 * Plugin display settings and their persisted root, a dictionary of settings keyed by plugin id.
 */
using Mobile.Domain.Persistence;
using System.Collections.Generic;

namespace Mobile.Domain.Plugin
{
    public class PluginSettingsMemento
    {
        public bool IsEnabled { get; set; }
        public bool ShowInTradeTabs { get; set; }
        public bool ShowInSymbolOverviewTabs { get; set; }
        public bool ShowInSymbolOverviewEmbedded { get; set; }
        /// <summary>
        /// Position among plugins, starting at 1; 0 means not yet assigned.
        /// </summary>
        public int SortOrder { get; set; }
    }

    public class PluginsMemento : IRootMemento, IStorableMemento
    {
        public Dictionary<long, PluginSettingsMemento> Settings { get; set; } = new();
    }
}
