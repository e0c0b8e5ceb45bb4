/*
 * Maps the one IsShown flag of ChartDrawingsSetUpSwitcherMemento to a stored field named
 * "IsShown", reading and writing it through the property.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class ChartDrawingsSetUpSwitcherMementoMap : ClassMap<ChartDrawingsSetUpSwitcherMemento>
    {
        public ChartDrawingsSetUpSwitcherMementoMap()
        {
            Map(
               "IsShown",
               memento => memento.IsShown,
               (memento, value) => memento.IsShown = value);
        }
    }
}
