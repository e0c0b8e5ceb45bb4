/*
 * Persists whether the algo app is enabled, with a class map that exposes the single IsEnabled
 * property by name through a getter and a setter.
 */
using Mobile.Domain.Persistence;
using Core.Mapper.Configuration;

namespace Mobile.Domain.Algo
{
    public class AlgoAppEnabilityMemento : IRootMemento
    {
        public bool IsEnabled { get; set; }
    }

    internal class AlgoAppEnabilityMementoMap : ClassMap<AlgoAppEnabilityMemento>
    {
        public AlgoAppEnabilityMementoMap()
        {
            Map(
                nameof(AlgoAppEnabilityMemento.IsEnabled),
                x => x.IsEnabled,
                (t, value) => t.IsEnabled = value);
        }
    }
}
