/*
 * Maps PluginSettingsMemento's four display flags and its sort order to stored fields with the
 * same names as the properties. IsEnabled, ShowInTradeTabs, ShowInSymbolOverviewTabs and
 * ShowInSymbolOverviewEmbedded are booleans. SortOrder is an int, where 0 means no order assigned
 * yet.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Plugin
{
    public class PluginSettingsMementoMap : ClassMap<PluginSettingsMemento>
    {
        public PluginSettingsMementoMap()
        {
            Map(
                "IsEnabled",
                m => m.IsEnabled,
                (t, value) => t.IsEnabled = value);
            Map(
                "ShowInTradeTabs",
                m => m.ShowInTradeTabs,
                (t, value) => t.ShowInTradeTabs = value);
            Map(
                "ShowInSymbolOverviewTabs",
                m => m.ShowInSymbolOverviewTabs,
                (t, value) => t.ShowInSymbolOverviewTabs = value);
            Map(
                "ShowInSymbolOverviewEmbedded",
                m => m.ShowInSymbolOverviewEmbedded,
                (t, value) => t.ShowInSymbolOverviewEmbedded = value);
            Map(
                "SortOrder",
                m => m.SortOrder,
                (t, value) => t.SortOrder = value);
        }
    }
}
