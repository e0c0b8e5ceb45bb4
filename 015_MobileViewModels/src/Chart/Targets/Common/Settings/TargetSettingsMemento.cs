/*
 * Persisted target display settings, plus the mapping that reads and writes them.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Targets.Common.Settings
{
    public class TargetSettingsMemento : IRootMemento
    {
        public bool DisplayAllSupportResistances { get; set; }
    }

    public class TargetSettingsMementoMap : ClassMap<TargetSettingsMemento>
    {
        public TargetSettingsMementoMap()
        {
            // The single property is mapped under its own name with a getter and a setter.
            Map(nameof(TargetSettingsMemento.DisplayAllSupportResistances),
                t => t.DisplayAllSupportResistances, (t, value) => t.DisplayAllSupportResistances = value);
        }
    }
}
