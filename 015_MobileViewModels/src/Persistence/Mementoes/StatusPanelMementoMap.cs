/*
 * Mapping that persists StatusPanelMemento's boolean ShowStatusPanelSetting under a key of the
 * same name, without any type converter.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class StatusPanelMementoMap : ClassMap<StatusPanelMemento>
    {
        public StatusPanelMementoMap()
        {
            Map(
                "ShowStatusPanelSetting",
                t => t.ShowStatusPanelSetting,
                (t, value) => t.ShowStatusPanelSetting = value
            );
        }
    }
}
