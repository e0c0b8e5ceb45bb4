/*
 * Maps ChartTutorialMemento's IsShown flag to a stored field named "IsShown", using a getter and
 * setter lambda pair.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class ChartTutorialMementoMap : ClassMap<ChartTutorialMemento>
    {
        public ChartTutorialMementoMap()
        {
            Map(
               "IsShown",
               memento => memento.IsShown,
               (memento, value) => memento.IsShown = value);
        }
    }
}
