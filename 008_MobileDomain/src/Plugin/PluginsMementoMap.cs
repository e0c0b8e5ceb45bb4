using Core.Mapper.Configuration;

namespace Mobile.Domain.Plugin
{
    public class PluginsMementoMap : ClassMap<PluginsMemento>
    {
        public PluginsMementoMap()
        {
            // Each value in the dictionary is a PluginSettingsMemento, mapped by
            // PluginSettingsMementoMap.
            MapAsDictionary(
                "Settings",
                m => m.Settings,
                (t, value) => t.Settings = value);
        }
    }
}
